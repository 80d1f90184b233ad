/*
 * Keeps the collection book as two parallel flag arrays, one for collected entries and one for
 * unseen "new" entries, across customers, goods, gacha prizes and letters. Both arrays use one
 * flat book index in which customers come first, then goods, then gacha prizes, then letters; the
 * conversion methods translate between that index and a (category, per-category id) pair. Add
 * records a find, may unlock a letter from the master data's count thresholds, and reports
 * progress; OpenBookProfile clears the new flag and hands the entry to the profile view. Load and
 * Save keep both arrays in PlayerPrefs, one string key per slot.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 図鑑操作系クラス
/// </summary>
public class bookManager : UniqueObject<bookManager>
{

    /// <summary>
    /// Profile canvas that OpenBookProfile activates; its "ViewObserver" child must carry a
    /// bookProfileViewObserver.
    /// </summary>
    public Canvas refBookProfile;
    public GameObject refBookProfileDocument;


    /// <summary>
    /// 図鑑の種類
    /// </summary>
    public enum CATEGORY
    {
        /// <summary>
        /// Enum order sets which profile section is shown (GOODS 0 to LETTER 3), but it is not the
        /// storage order in the flag arrays, where CUSTOMER comes first.
        /// </summary>
        GOODS,
        GACHA,
        CUSTOMER,
        LETTER,
        MAX,
    }

    /// <summary>
    /// Per-category sizes; their sum (84 + 72 + 48 + 24 = 228) is the length of both flag arrays.
    /// </summary>
    public const int GOODSMAX	= 84;
    public const int GACHAMAX	= 72;
    public const int CUSTOMERMAX	= 48;
    public const int LETTERMAX	= 24;

    // 取得済み
    public bool[] isGet;

    // New
    public bool[] isNew;

    /// <summary>
    /// Letter unlock thresholds; each param pairs a required collection COUNT with a 1-based letter
    /// ID.
    /// </summary>
    public Entity_letterOpen letterOpen;

	// Use this for initialization
    protected override void OnAwake()
    {
        // 取得済み
        isGet = new bool[GOODSMAX + GACHAMAX + CUSTOMERMAX + LETTERMAX];
        // Each slot is a flat book index: customers 0 to 47, goods 48 to 131, gacha 132 to 203,
        // letters 204 to 227.
        for (int i = 0; i < isGet.Length; ++i) {
            isGet[i] = false;
        }

        isNew = new bool[GOODSMAX + GACHAMAX + CUSTOMERMAX + LETTERMAX];
        for (int i = 0; i < isNew.Length; ++i) {
            isNew[i] = false;
        }

        letterOpen = Resources.Load("MasterData/letterOpen") as Entity_letterOpen;

    }

    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 図鑑追加
    /// </summary>
    public void Add(CATEGORY category, int id)
    {
        // Expects this scene object to exist, since its component is used for the announcements
        // below.
        GameObject information = GameObject.Find("Canvas-information/ViewObserver");

        int index = 0;
        switch (category)
        {
        // Only goods and customers announce a first-time find; a gacha prize is recorded silently.
        case CATEGORY.GOODS:	index = CUSTOMERMAX;	    // 商品
            if (!isGet[index + id]) {
                information.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.GOODS);
            }
            break;

        case CATEGORY.GACHA:	index = CUSTOMERMAX + GOODSMAX;	    // ガチャ
            break;

        case CATEGORY.CUSTOMER:	index = 0;	    // 客
            if (!isGet[index + id]) {
                information.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.CUSTOMER);
            }
            break;
        }
        // The new flag is raised only on the first find, so re-adding an entry does not mark it
        // unseen again.
        if (!isGet[index + id]) {
            isNew[index + id] = true;
        }
        isGet[index + id] = true;

        // レター
        int letter = GetLetter();
        if(letter != -1)
        {
            // A letter is granted, marked new and announced once; if GetLetter keeps returning an
            // already-held letter, nothing happens.
            if (!isGet[CUSTOMERMAX + GOODSMAX + GACHAMAX + letter]) {
                isNew[CUSTOMERMAX + GOODSMAX + GACHAMAX + letter] = true;
                isGet[CUSTOMERMAX + GOODSMAX + GACHAMAX + letter] = true;
                information.GetComponent<informationViewObserver>().Show(informationViewObserver.CATEGORY.LETTER);

	            insideViewObserver.instance.ShowLetterIcon();
            }
        }

        // Progress is reported on every call, including re-adds of entries already held.
        workManager.instance.FinishJob("BOOK_FILL_COUNT", -1, -1);

        return;
    }

    /// <summary>
    /// 新しいレターがあるか
    /// </summary>
    public bool hasNewLetter()
    {
        // Scans only the letter block at the end of isNew.
        for(int i = 0;i < LETTERMAX;i++)
        {
            if (isNew[GOODSMAX + GACHAMAX + CUSTOMERMAX + i])
            {
                return true;
            }
        }
        return false;
    }

	/// <summary>
	/// データが有効かどうか
	/// </summary>
    public bool isOpen(int index)
    {
        // The range check only logs; the index is still read below.
        if (Debug.isDebugBuild) {
            if (index >= isGet.Length) {
                Debug.Log("Out of Range!!");
            }
        }
        return isGet[index];
    }

    /// <summary>
    /// 既に取得済みかどうか
    /// </summary>
    public bool isAlreadyGet(CATEGORY category, int id)
    {
        int index = 0;
        switch (category)
        {
        case CATEGORY.GOODS:	index = CUSTOMERMAX;	    // 商品
            break;
        case CATEGORY.GACHA:	index = CUSTOMERMAX + GOODSMAX;	    // ガチャ
            break;
        case CATEGORY.CUSTOMER:	index = 0;	    // 客
            break;
        case CATEGORY.LETTER:	index = CUSTOMERMAX + GOODSMAX + GACHAMAX;	    // 手紙
            break;
        }

        // Example: GACHA id 5 reads slot 48 + 84 + 5 = 137.
        return isGet[index + id];
    }

    /// <summary>
    /// 本IDをカテゴリ分けIDに変換
    /// </summary>
    public CATEGORY BookIndexToCategory(int index) {
        // Ranges are tested in storage order; example: index 130 is not below 48 but is below 132,
        // so it is GOODS.
        if (index < CUSTOMERMAX) { return CATEGORY.CUSTOMER; }
        if (index < (CUSTOMERMAX + GOODSMAX)) { return CATEGORY.GOODS; }
        if (index < (CUSTOMERMAX + GOODSMAX + GACHAMAX)) { return CATEGORY.GACHA; }
        return CATEGORY.LETTER;
    }
    public int BookIndexToCategoryIndex(int index) {
        CATEGORY cat = BookIndexToCategory(index);
        int offset = 0;
        switch (cat) {
            case CATEGORY.GOODS: offset = CUSTOMERMAX; break;	    // 商品
            case CATEGORY.GACHA: offset = CUSTOMERMAX + GOODSMAX; break;	    // ガチャ
            case CATEGORY.CUSTOMER: offset = 0; break;	    // 客
            case CATEGORY.LETTER: offset = CUSTOMERMAX + GOODSMAX + GACHAMAX; break;	    // 手紙
        }
        // Continuing the example: 130 minus the goods offset 48 gives category id 82.
        return index - offset;
    }

    /// <summary>
    /// カテゴリ分けIDを本IDに変換
    /// </summary>
    public int CategoryIndexToBookIndex(CATEGORY category, int index) {
        int offset = 0;
        switch (category) {
            case CATEGORY.GOODS: offset = CUSTOMERMAX; break;	    // 商品
            case CATEGORY.GACHA: offset = CUSTOMERMAX + GOODSMAX; break;	    // ガチャ
            case CATEGORY.CUSTOMER: offset = 0; break;	    // 客
            case CATEGORY.LETTER: offset = CUSTOMERMAX + GOODSMAX + GACHAMAX; break;	    // 手紙
        }

        // Inverse of the conversion above: GOODS id 82 gives 48 + 82 = 130.
        return offset + index;
    }

	/// <summary>
	/// 図鑑番号指定によるプロフィールの表示
	/// <param name='category'> カテゴリー </param>
	/// <param name='number'> 番号 </param>
	/// <param name='fromGacha'> ガチャからのプロフィール </param>
	/// </summary>
    public void OpenBookProfile(CATEGORY category, int number, bool fromGacha = false)
    {
        // Profiles opened from the gacha leave the new flag set, so the entry still shows as new
        // in the book.
        if (!fromGacha) {
            isNew[CategoryIndexToBookIndex(category, number)] = false;
        }

        // The global book mark is hidden only when no entry in any category is still new.
        if (hasNew() == false)
        {
            GameObject global = GameObject.Find("Canvas-global/ViewObserver");
            global.GetComponent<globalViewObserver>().HideNweMark(globalViewObserver.TYPE.ZUKAN);
        }

		refBookProfile.gameObject.SetActive(true);
		refBookProfileDocument.gameObject.SetActive (true) ;
		// The document object is activated before the view fills it in; for letters it is then
		// switched back off.
		refBookProfile.transform.Find("ViewObserver").GetComponent<bookProfileViewObserver>().InitProfile(category, number);
		
		if (category == CATEGORY.LETTER) {
			refBookProfileDocument.gameObject.SetActive (false) ;
		}
    }

    /// <summary>
    /// あたらしいダあるか
    /// </summary>
    public bool hasNew()
    {
        for (int i = 0; i < isNew.Length; ++i)
        {
            if (isNew[i] == true)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// あたらしいダあるか指定
    /// </summary>
    public bool hasNew(CATEGORY category)
    {
        int start = 0;
        int end = 0;
        switch (category)
        {
        case CATEGORY.GOODS: end = GOODSMAX; break;
        case CATEGORY.GACHA: end = GACHAMAX; break;
        case CATEGORY.CUSTOMER: end = CUSTOMERMAX; break;
        case CATEGORY.LETTER: end = LETTERMAX; break;
        }


        // start stays 0; each per-category id is mapped to its flat slot before the check.
        for (int i = start; i < end; i++)
        {
            if (isNew[CategoryIndexToBookIndex(category, i)])
            {
                return true;
            }
        }

        return false;
    }

    public bool IsNew(int index)
    {
        return isNew[index];
    }

    /// <summary>
    /// ぜんぶあつめたかどうか
    /// </summary>
    public bool isComplete()
    {
        // True only when every slot, letters included, is collected.
        for (int i = 0; i < isGet.Length; ++i)
        {
            if (isGet[i] == false)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// ぜんぶあつめたかどうか
    /// </summary>
    public bool isComplete(CATEGORY category)
    {

        int start = 0;
        int end = 0;
        switch (category)
        {
            case CATEGORY.GOODS:	    end = GOODSMAX  ; 	break;
            case CATEGORY.GACHA:    	end = GACHAMAX  ; 	break;
            case CATEGORY.CUSTOMER:	    end = CUSTOMERMAX ; 	break;
            case CATEGORY.LETTER: end = LETTERMAX; break;
        }

        for (int i = start; i < end; ++i)
        {
            if (!isGet[CategoryIndexToBookIndex(category, i)])
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// 最大数
    /// </summary>
    public int GetMax(CATEGORY category)
    {

        int end = 0;
        switch (category)
        {
        case CATEGORY.GOODS: end = GOODSMAX; break;
        case CATEGORY.GACHA: end = GACHAMAX; break;
        case CATEGORY.CUSTOMER: end = CUSTOMERMAX; break;
        case CATEGORY.LETTER: end = LETTERMAX; break;
        }

        return end;
    }

    public int HowManyGet()
    {
        int cnt = 0;
        for (int i = 0; i < isGet.Length; ++i)
        {
            if (isGet[i])
            {
                cnt++;
            }
        }

        return cnt;
    }

    /// <summary>
    /// いくつとったか渡す
    /// </summary>
    /// <returns>The many get.</returns>
    /// <param name="category">Category.</param>
    public int HowManyGet(CATEGORY category)
    {

        int end = 0;
        switch (category)
        {
        case CATEGORY.GOODS: end = GOODSMAX; break;
        case CATEGORY.GACHA: end = GACHAMAX; break;
        case CATEGORY.CUSTOMER: end = CUSTOMERMAX; break;
        case CATEGORY.LETTER: end = LETTERMAX; break;
        }

        int ret = 0;

        for (int i = 0; i < end; ++i)
        {
            // Counts collected slots inside the category's block of the flat array.
            if( isGet[CategoryIndexToBookIndex(category, i)])
            {
                ret++;
            }
        }
        return ret;
    }

    /// <summary>
    /// コレクション取得数
    /// </summary>
    public int GetCollectionCount()
    {
        int count = 0;
        for(int i = 0;i < isGet.Length;++i)
        {
            if (isGet[i])
            {
                count++;
            }
        }
        return count;
    }

    // 特殊レター : 現在取得数
    public int GetLetterCount()
    {
        int count = 0;
        for (int i = 0; i < LETTERMAX; ++i)
        {
            if (isAlreadyGet(CATEGORY.LETTER, i))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 獲得できる特殊レターを返す
    /// </summary>
    public int GetLetter()
    {
        // Letters are subtracted so that only customers, goods and gacha prizes count toward
        // unlocking letters.
        int count = GetCollectionCount();
        count -= GetLetterCount();

        int letter = -1;
        // The whole list is scanned and a later matching entry overwrites an earlier one, so list
        // order decides the result; example: thresholds 10 and 20 with a count of 15 return only
        // the first entry's ID minus 1. When no threshold is met the result stays -1.
        for (int i = 0; i < letterOpen.param.Count; ++i)
        {
            if(count >= letterOpen.param[i].COUNT)
            {
                letter = letterOpen.param[i].ID - 1;
            }
        }

        return letter;
    }


    /// <summary>
    /// ロード
    /// </summary>
    public void Load()
    {
        // Presence of the first key is taken to mean a full save exists; otherwise the arrays keep
        // their OnAwake defaults.
        if (PlayerPrefs.HasKey("isGet" + (0).ToString()))
        {
            GameObject global = GameObject.Find("Canvas-global/ViewObserver");

            for (int i = 0; i < isGet.Length; ++i)
            {
                // Values were written by bool.ToString in Save, which bool.Parse reads back.
                isGet[i] = bool.Parse(PlayerPrefs.GetString("isGet" + i));
            }

            for (int i = 0; i < isNew.Length; ++i)
            {
                isNew[i] = bool.Parse(PlayerPrefs.GetString("isNew" + i));
                if (isNew[i])
                {
                    // Shown once per new entry; the mark is only shown here, never hidden.
                    global.GetComponent<globalViewObserver>().ShowNweMark(globalViewObserver.TYPE.ZUKAN);
                }
            }
        }
    }

    /// <summary>
    /// セーブ
    /// </summary>
    public void Save()
    {
        for (int i = 0; i < isGet.Length; ++i)
        {
            // Each slot gets its own key, such as "isGet0" to "isGet227".
            PlayerPrefs.SetString("isGet" + i, isGet[i].ToString());
        }

        for (int i = 0; i < isNew.Length; ++i)
        {
            PlayerPrefs.SetString("isNew" + i, isNew[i].ToString());
        }

    }

    /// <summary>
    /// 全部あつめる
    /// </summary>
    public void debugFull()
    {
        if (Debug.isDebugBuild) {
            for (int i = 0; i < isGet.Length; ++i)
            {
                isGet[i] = true;
            }

            for (int i = 0; i < isNew.Length; ++i)
            {
                isNew[i] = true;
            }
        }
    }

    /// <summary>
    /// ランダムに図鑑を増やす
    /// </summary>
    public void debugRandomFill()
    {
        if (Debug.isDebugBuild) {
            RandomEntry.instance.Init();
            // Only non-letter slots are pooled, each added with weight 1, so letters arrive only
            // through Add's threshold check.
            for (int i = 0; i < isGet.Length - LETTERMAX; i++) {
                if (!isGet[i]) {
                    RandomEntry.instance.Add(i, 1);
                }
            }
            // Draws up to 15 entries, stopping early when the pool returns -1.
            for (int i = 0; i < 15; i++) {
                int idx = RandomEntry.instance.Get();
                if (idx == -1) { return; }
                CATEGORY c = BookIndexToCategory(idx);
                int categoryIndex = BookIndexToCategoryIndex(idx);
                // Goes through Add, so announcements, letter unlocks and progress reporting happen
                // as in normal play.
                Add(c, categoryIndex);
            }
        }

    }


}
