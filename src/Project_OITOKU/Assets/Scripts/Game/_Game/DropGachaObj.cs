/*
 * Animates one falling gacha ball on the result screen. Awake gives its first child a random tilt,
 * moves the ball to local y -20 and gives refImage a sprite picked at random from imageList. Start
 * then spins the child endlessly, makes the ball fall to world y -640 in half a second with an
 * easing that speeds up, and destroys the object when the fall ends. The drop sound is scheduled
 * for the same half second.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// ガチャ結果画面の降ってくるガチャボール
/// </summary>
public class DropGachaObj : MonoBehaviour
{
    public Sprite[] imageList = new Sprite[3];    //降ってくるやつにセットするスプライト
    public Image refImage;                                          //↑をセットする先

    private void Awake()
    {
        this.transform.GetChild(0).rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(-360f, 360f));//乱回転も、ボール画像自体に書けばいいのに
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, -20f, this.transform.localPosition.z);//画面ギリギリからスタート
        // Random.Range with ints excludes the upper bound, so with the three default slots the
        // index is 0, 1 or 2; the new sprite's pivot is Vector2.zero.
        this.refImage.sprite = Sprite.Create(imageList[UnityEngine.Random.Range(0, imageList.Length)].texture, new Rect(0, 0, imageList[0].texture.width, imageList[0].texture.height), Vector2.zero);
    }


    // Use this for initialization
    void Start()
    {
        //ボールが落ちる効果音を1つずつ鳴らして「降ってくる感」を演出する
        this.Invoke("PlayGachaBallSound", 0.5f);

        //無限回転
        this.transform.GetChild(0).DORotate(this.transform.GetChild(0).rotation.eulerAngles + new Vector3(0f, 0f, 360f), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        //降りてくる演出
        this.transform.DOMove(new Vector3(this.transform.position.x, -640f, this.transform.position.z), 0.5f, false).SetEase(Ease.InQuint).OnComplete(() =>
        {
            Destroy(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void PlayGachaBallSound()
    {
        SoundManager.instance.PlaySE(SoundData.SE.GATYA_DROP);
    }
}
