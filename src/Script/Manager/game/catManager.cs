/*
 * Shows one animated cat at a time at one of the info positions and makes it leap away when
 * touched. While isWait is set, Update counts respawnTime and calls Init once it reaches
 * respawnWaitTime. Init fills RandomEntry with position indices that depend on day or night,
 * season and built facilities, then reveals the drawn position. Every 0.1 s the frame index
 * advances through the idle or action table for that position's type, and SetState picks a new
 * state at the end of each table. A tap or drag puts the cat in JUMP, spawns coins, tweens it away
 * and restarts the wait.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class catManager : UniqueObject<catManager>
{
    [System.Serializable]
    public enum TYPE
    {
        SLEEP,
        YAWN,
        TAIL,
        HIGH
    };

    /// <summary>
    /// Per-position setup. position is the cat's UI object, type picks its frame tables and isFlip
    /// its resting facing; isFlipNow is the facing SetTexture draws, and it changes during a jump.
    /// </summary>
    [System.Serializable]
    public struct Info
    {
        public GameObject position;
        public BGManager.BG side;
        public TYPE type;
        public bool isFlip;
        public bool isFlipNow;
    };
    public Info[] info;
    
    enum STATE {
        IDLE,
        ACTION,
        JUMP
    }

    /// <summary>
    /// IDLE and ACTION play the type's idle or action table. JUMP shows jumpImage and stops table
    /// handling until Init runs SetState again.
    /// </summary>
    STATE state;

    public Sprite jumpImage;
    public Sprite[] sleepImage;
    /// <summary>
    /// Frame tables hold 1-based positions into the matching sprite array; SetTexture subtracts one
    /// before indexing.
    /// </summary>
    public int[] sleepIdleAnimIndex;
    public int[] sleepActionAnimIndex;
    public Sprite[] yawnImage;
    public int[] yawnIdleAnimIndex;
    public int[] yawnActionAnimIndex;
    public Sprite[] tailImage;
    public int[] tailIdleAnimIndex;
    public int[] tailActionAnimIndex;
    public Sprite[] highImage;
    public int[] highIdleAnimIndex;
    public int[] highActionAnimIndex;

    /// <summary>
    /// Index into the active frame table, reset to 0 by SetState.
    /// </summary>
    int currentAnimationIndex = 0;
    float animTime = 0;
    const float animChangeTime = 0.1f;
    int catPositionIndex = 0;

    public float respawnWaitTime = 60.0f;
    /// <summary>
    /// With the default 60 s wait, starting at 55 makes the first cat appear about 5 s in rather
    /// than after a full wait.
    /// </summary>
    float respawnTime = 55.0f;
    /// <summary>
    /// True while no cat is out; Update counts respawnTime only then.
    /// </summary>
    bool isWait = true;


    protected override void OnAwake()
    {
    }

    private void Start()
    {

        // Both hover and press lead to OnClick. PointerEnter counts only while the left button is
        // held, so dragging across the cat also triggers it.
        for (int i = 0; i < info.Length; i++)
        {
            info[i].position.AddComponent<EventTrigger>();
            EventTrigger trigger = info[i].position.GetComponent<EventTrigger>();
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerEnter;
            entry.callback.AddListener(MouseOver);
            trigger.triggers.Add(entry);

            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            entry2.eventID = EventTriggerType.PointerDown;
            entry2.callback.AddListener(MouseClick);
            trigger.triggers.Add(entry2);
        }

        // All positions start hidden until the first Init.
        for (int i = 0; i < info.Length; i++)
        {
            info[i].position.SetActive(false);
        }

    }

    /// <summary>
    /// 0 until the first touch after Init and 1 afterwards, so the coin payout and jump run once
    /// per appearance.
    /// </summary>
    int moveControlState = 0;

    void Update()
    {


        if (isWait)
        {
            // Init sets isWait false and respawnTime 0, so this fires once per wait.
            respawnTime += Time.deltaTime;
            if (respawnTime >= respawnWaitTime)
            {
                Init();
            }
        }
        if (Debug.isDebugBuild)
        {
            // Debug autoplay gives each active position a 1-in-300 chance per frame to be touched.
            if ( isWait == false && UniqueObject<debugManager>.instance.isAutoPlay)
            {
                for (int i = 0; i < info.Length; i++)
                {
                    if (info[i].position.activeSelf)
                    {
                        if (Random.Range(0, 300) < 1)
                        {
                            OnClick();
                        }
                    }
                }
            }

        }

        // Frames advance every 0.1 s. The timer resets to zero rather than carrying leftover time.
        animTime += Time.deltaTime;
        if (animTime >= animChangeTime)
        {
            animTime = 0;
            currentAnimationIndex++;

            // In JUMP the index still grows, but no table is read because SetTexture uses
            // jumpImage.
            if (state != STATE.JUMP)
            {
                int animationMax = 0;
                switch (info[catPositionIndex].type)
                {
                    case TYPE.SLEEP:
                        if (state == STATE.IDLE)
                        {
                            animationMax = sleepIdleAnimIndex.Length;
                        }
                        else
                        {
                            animationMax = sleepActionAnimIndex.Length;
                        }
                        break;
                    case TYPE.YAWN:
                        if (state == STATE.IDLE)
                        {
                            animationMax = yawnIdleAnimIndex.Length;
                        }
                        else
                        {
                            animationMax = yawnActionAnimIndex.Length;
                        }
                        break;
                    case TYPE.TAIL:
                        if (state == STATE.IDLE)
                        {
                            animationMax = tailIdleAnimIndex.Length;
                        }
                        else
                        {
                            animationMax = tailActionAnimIndex.Length;
                        }
                        break;
                    case TYPE.HIGH:
                        if (state == STATE.IDLE)
                        {
                            animationMax = highIdleAnimIndex.Length;
                        }
                        else
                        {
                            animationMax = highActionAnimIndex.Length;
                        }
                        break;
                }	

                // After the last frame of a table, SetState resets the index and draws IDLE or
                // ACTION again, so the cat switches behaviour only after whole cycles.
                if (currentAnimationIndex >= animationMax)
                {
                    SetState();
                }

            }

            SetTexture();
        }
    }

    /// <summary>
    /// Ends the wait and places a new cat. RandomEntry is reset and filled with position indices,
    /// and the result of Get is used as the index into info.
    /// </summary>
    public void Init()
    {
        respawnTime = 0;
        isWait = false;
        moveControlState = 0;

        UniqueObject<RandomEntry>.instance.Init();
        // Outside DAY, positions 0, 1 and 4 are candidates, plus 2 or 3 depending on POST. In DAY,
        // the candidates are one of 5 to 8 by season, one of each pair 9/10, 11/12 and 13/14 by
        // facility, and 15 with GASOLINE.
        if (UniqueObject<BGManager>.instance.GetBG() != BGManager.BG.DAY)
        {
            UniqueObject<RandomEntry>.instance.Add(0, 1);
            UniqueObject<RandomEntry>.instance.Add(1, 1);

            if (UniqueObject<facilityManager>.instance.HasFacility(facilityManager.TYPE.POST) == false)
            {
                UniqueObject<RandomEntry>.instance.Add(2, 1);
            }
            else
            {
                UniqueObject<RandomEntry>.instance.Add(3, 1);
            }
            UniqueObject<RandomEntry>.instance.Add(4, 1);
        }
        else
        {
            switch (UniqueObject<seasonManager>.instance.GetSeason())
            {
                case seasonManager.SEASON.SPRING:
                    UniqueObject<RandomEntry>.instance.Add(7, 1);
                    break;

                case seasonManager.SEASON.SUMMER:
                    UniqueObject<RandomEntry>.instance.Add(5, 1);
                    break;

                case seasonManager.SEASON.AUTUMN:
                    UniqueObject<RandomEntry>.instance.Add(6, 1);
                    break;
                case seasonManager.SEASON.WINTER:
                    UniqueObject<RandomEntry>.instance.Add(8, 1);
                    break;
            }
            if (UniqueObject<facilityManager>.instance.HasFacility(facilityManager.TYPE.SIBATAI) == false)
            {
                UniqueObject<RandomEntry>.instance.Add(10, 1);
            }
            else
            {
                UniqueObject<RandomEntry>.instance.Add(9, 1);
            }
            if (UniqueObject<facilityManager>.instance.HasFacility(facilityManager.TYPE.TORII) == false)
            {
                UniqueObject<RandomEntry>.instance.Add(12, 1);
            }
            else
            {
                UniqueObject<RandomEntry>.instance.Add(11, 1);
            }

            if (UniqueObject<facilityManager>.instance.HasFacility(facilityManager.TYPE.KONBINI) == false)
            {
                UniqueObject<RandomEntry>.instance.Add(14, 1);
            }
            else
            {
                UniqueObject<RandomEntry>.instance.Add(13, 1);
            }

            if (UniqueObject<facilityManager>.instance.HasFacility(facilityManager.TYPE.GASOLINE) == true)
            {
                UniqueObject<RandomEntry>.instance.Add(15, 1);
            }

        }

        catPositionIndex = UniqueObject<RandomEntry>.instance.Get();

        // Every position is hidden so only the drawn one is visible.
        for (int i = 0; i < info.Length; i++)
        {
            info[i].position.SetActive(false);
        }

        info[catPositionIndex].position.SetActive(true);
        // Position, opaque white colour and rotation are reset because a jump tween moves, rotates
        // and fades the object.
        info[catPositionIndex].position.transform.localPosition = new Vector3(0, 0, 0);
        info[catPositionIndex].position.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
        info[catPositionIndex].position.transform.rotation = Quaternion.identity;

        if (info[catPositionIndex].isFlip == false)
        {
            info[catPositionIndex].position.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            info[catPositionIndex].position.transform.localScale = new Vector3(-1, 1, 1);
        }

        // Restores the resting facing that a jump may have changed.
        info[catPositionIndex].isFlipNow = info[catPositionIndex].isFlip;



        // SetState picks the first behaviour and SetTexture draws its first frame at once, before
        // Update's next tick.
        SetState();
        SetTexture();
    }

    /// <summary>
    /// Half the time the cat acts instead of idling. A 10% voice chance within that half gives
    /// about 5% per cycle.
    /// </summary>
    void SetState()
    {
        currentAnimationIndex = 0;
        state = STATE.IDLE;

        if (Random.Range(0, 100) < 50)
        {
            if (Random.Range(0, 100) < 10)
            {
                UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_VOICE);
            }
            state = catManager.STATE.ACTION;
        }
        
    }

    /// <summary>
    /// Reads the frame number from the current table and subtracts one; for example, an entry of 3
    /// shows sprite index 2. The facing is then applied as an x scale of 1 or -1.
    /// </summary>
    void SetTexture()
    {
        int textureNumber = 0;

        if (state != STATE.JUMP)
        {
            switch (info[catPositionIndex].type)
            {
                case TYPE.SLEEP:
                    if (state == STATE.IDLE)
                    {
                        textureNumber = sleepIdleAnimIndex[currentAnimationIndex];
                    }
                    else
                    {
                        textureNumber = sleepActionAnimIndex[currentAnimationIndex];
                    }
                    textureNumber--;
                    info[catPositionIndex].position.GetComponent<Image>().sprite = sleepImage[textureNumber];
                    break;
                case TYPE.YAWN:
                    if (state == STATE.IDLE)
                    {
                        textureNumber = yawnIdleAnimIndex[currentAnimationIndex];
                    }
                    else
                    {
                        textureNumber = yawnActionAnimIndex[currentAnimationIndex];
                    }
                    textureNumber--;
                    info[catPositionIndex].position.GetComponent<Image>().sprite = yawnImage[textureNumber];
                    break;
                case TYPE.TAIL:
                    if (state == STATE.IDLE)
                    {
                        textureNumber = tailIdleAnimIndex[currentAnimationIndex];
                    }
                    else
                    {
                        textureNumber = tailActionAnimIndex[currentAnimationIndex];
                    }
                    textureNumber--;
                    info[catPositionIndex].position.GetComponent<Image>().sprite = tailImage[textureNumber];
                    break;
                case TYPE.HIGH:
                    if (state == STATE.IDLE)
                    {
                        textureNumber = highIdleAnimIndex[currentAnimationIndex];
                    }
                    else
                    {
                        textureNumber = highActionAnimIndex[currentAnimationIndex];
                    }
                    textureNumber--;
                    info[catPositionIndex].position.GetComponent<Image>().sprite = highImage[textureNumber];
                    break;

            }



        }
        else
        {
            info[catPositionIndex].position.GetComponent<Image>().sprite = jumpImage;
        }


        if (info[catPositionIndex].isFlipNow == false)
        {
            info[catPositionIndex].position.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            info[catPositionIndex].position.transform.localScale = new Vector3(-1, 1, 1);
        }

    }

    void MouseOver(BaseEventData eventData)
    {
        // Entering the cat with the left button held counts as a touch, so swiping over it works
        // like tapping.
        if (Input.GetMouseButton(0) == false)
        {
            return;
        }

        OnClick();
    }

    void MouseClick(BaseEventData eventData)
    {
        OnClick();        
    }

    void OnClick()
    {
        // Entering JUMP first blocks repeated touches. moveControlState further limits the payout
        // and jump to the first touch since Init.
        if (state == STATE.JUMP)
        {
            return;
        }
        state = STATE.JUMP;

        if (moveControlState == 0)
        {
            // Integer Random.Range excludes the upper bound, so one of the six tap sounds is
            // chosen.
            switch (Random.Range(0, 6))
            {
                case 0:
                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_TAP);
					break;
                case 1:
                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_TAP_A);
                    break;
				case 2:
                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_TAP_B);
                    break;
                case 3:
                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_TAP_C);
                    break;
                case 4:
                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_TAP_D);
                    break;
                case 5:
                    UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.CAT_TAP_E);
                    break;            
            }


            // RandomEntry is reused for the coin count: entries for 3 (added twice), 4 and 5 are
            // registered, and Get's result is how many coins spawn at the cat. This clears the
            // position candidates, which Init refills before the next draw.
            moveControlState = 1;
            UniqueObject<RandomEntry>.instance.Init();
            UniqueObject<RandomEntry>.instance.Add(3, 5);
            UniqueObject<RandomEntry>.instance.Add(3, 5);
            UniqueObject<RandomEntry>.instance.Add(4, 2);
            UniqueObject<RandomEntry>.instance.Add(5, 1);
            int cnt = UniqueObject<RandomEntry>.instance.Get();
            for(int i = 0; i < cnt; i++)
            {
                UniqueObject<coinManager>.instance.CreateGachaCoin(info[catPositionIndex].position.transform.position);
            }

            Vector3 endPoint = info[catPositionIndex].position.transform.position;
            endPoint.y = info[catPositionIndex].position.transform.position.y;

            // The cat lands 150 units left or right and 250 below its start, rising 250 in a
            // single jump. Rotation and fade run over the same 0.72 s (0.9 * 0.8), so it vanishes
            // as it lands.
            float addX = 150.0f;
            if (Random.Range(0.0f, 100.0f) < 50.0f)
            {
                addX *= -1.0f;
            }

            int high = 250;

            float speed = 0.9f;
            // Moving right sets isFlipNow and tilts -70 degrees; moving left clears it and tilts
            // +70. SetTexture applies the new facing on its next tick.
            if (addX > 0)
            {
                info[catPositionIndex].isFlipNow = true;
                info[catPositionIndex].position.transform.DORotate(new Vector3(0, 0, -70), speed * 0.8f).SetEase(Ease.Linear);
            }
            else
            {
                info[catPositionIndex].isFlipNow = false;
                info[catPositionIndex].position.transform.DORotate(new Vector3(0, 0, 70), speed * 0.8f).SetEase(Ease.Linear);
            }

            Image catImage = info[catPositionIndex].position.GetComponent<Image>();
            DOTween.ToAlpha(() => catImage.color, color => catImage.color = color, 0.0f, speed * 0.8f).SetEase(Ease.Linear);
            info[catPositionIndex].position.transform.DOJump(endPoint + new Vector3(addX, -250, 0), high, 1, speed * 0.8f, false).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    // Only the jump's completion restarts the wait, so no new cat can be placed
                    // while this one is still in the air.
                    isWait = true;
                    respawnTime = 0;
                });

        }



    }
}
