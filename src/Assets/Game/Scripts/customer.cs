/*
 * Runs one tappable customer sprite as a small state machine built on DOTween tweens. moveState
 * picks which routine Update polls each frame (CREATE entry, MOVE wandering, GO_OUT exit, KARERU
 * looping idle), moveControlState tracks the step inside that routine, and tween callbacks advance
 * the steps. Init sets the id and sprite, Init or SetRandomPositionAndBG choose the background
 * point group and start position, and every routine reads its animation type and speeds from
 * customerManager's charaInfoList entry at that id. A tap detected in OnMouseOver stops the
 * current tweens, reports the job, awards a book entry, coins and possibly goods, and switches to
 * GO_OUT, whose routine destroys the object when done. Apart from that, UpdateScale turns the y
 * position into size, mirroring and sorting order to fake depth.
 */
using UnityEngine;

using DG.Tweening;

public class customer : MonoBehaviour
{
    /// <summary>
    /// Selects the routine Update runs. It is written by Init, SetRandomPositionAndBG, SetKare, Tap
    /// and the last step of each CREATE routine, and being public it can also be set from outside
    /// or in the inspector.
    /// </summary>
    public customerManager.MOVE_STATE moveState;
    /// <summary>
    /// Step inside the current routine. 0 means start a new tween on the next frame, and 1 means a
    /// tween is running so the routine does nothing. 2, 3 and 4 are waiting or follow-up steps
    /// whose meaning depends on the routine. Every change of moveState resets it to 0.
    /// </summary>
    private int moveControlState;

    #region StaticMemberMoveLine
    /// <summary>
    /// Every CREATE landing except F uses moveMinY (-240) as its y, and UpdateScale measures from
    /// it. The band from -240 up to moveMaxY (-70) is 170 units, the lineOrder value used in
    /// UpdateScale.
    /// </summary>
    const float moveMaxY = -70.0f;
    const float moveMinY = -240.0f;

    const float scaleRate = 1.0f;
    const float scaleMinY = 1.0f;
    #endregion

    /// <summary>
    /// Receives the sorting order from UpdateScale and the alpha fade of KARE type C. Init and
    /// SetKare swap the sprite through GetComponent instead, so this must reference the renderer
    /// that should change order and colour.
    /// </summary>
    public SpriteRenderer spriteRenderer;
    /// <summary>
    /// Sorting order runs from 5 at rate 0 to 45 at rate 1 in UpdateScale.
    /// </summary>
    const int orderMax = 40;
    /// <summary>
    /// While true, Update skips UpdateScale, so a jump's changing y does not resize the sprite.
    /// Routines freeze the scale by first calling UpdateScale with the landing y and then setting
    /// this flag.
    /// </summary>
    bool scaleMoveStop = false;

    //ID
    public int id;

    /// <summary>
    /// Holds the latest chained movement tween, which SetKare and Tap kill. Callbacks reassign it
    /// at each stage so the kill reaches whichever stage is currently running.
    /// </summary>
    Tween oldTween;
    /// <summary>
    /// Position from the previous frame. MOVE type C in step 2 and KARE type E compare against it
    /// to choose the facing while a path tween moves the customer.
    /// </summary>
    Vector3 oldPosition;

    /// <summary>
    /// Chooses the point group for start positions and goals: ROAD uses randomMovePointGrpObj1, any
    /// other value uses randomMovePointGrpObj2.
    /// </summary>
    private BGManager.BG bg;

    /// <summary>
    /// Sign that UpdateScale multiplies into localScale.x, where -1 mirrors the sprite. Most
    /// routines assign -1 when the goal lies to the right and 1 otherwise. Some instead flip it
    /// with *= -1, so their result depends on the sign it already had.
    /// </summary>
    private float faceDirc = 1.0f;

    /// <summary>
    /// Set by SetKare, and kept even when the customer was already leaving. Tap reads it to choose
    /// the sound and coin kind, while IsKare() checks moveState instead.
    /// </summary>
    private bool isKare = false;





    /// <summary>
    /// Gives the customer its id and sprite, picks a random background group and, only when the
    /// scene's current BG is ROAD, places it and starts MOVE. The id must be a valid index into
    /// charaInfoList, because every Update routine reads that entry.
    /// </summary>
    public void Init(int setId)
    {
        id = setId;

        // D2 pads to two digits, so id 0 loads "Textures/customer01" and id 9 loads
        // "Textures/customer10".
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/customer" + (id + 1).ToString("D2"));

		// The random bg is stored even when nothing below runs, so it still decides which point
		// group later MOVE goals come from.
		bg = UniqueObject<BGManager>.instance.GetRandomBG();

		// Both branches require BGManager's current BG to be ROAD. With any other current BG, Init
		// neither positions the customer nor changes moveState, so both keep their earlier values.
		if (bg == BGManager.BG.ROAD)
        {
            if (UniqueObject<BGManager>.instance.GetBG() == BGManager.BG.ROAD)
            {
                moveState = customerManager.MOVE_STATE.MOVE;

                // The start is a random element of group 1 plus up to 20 units of jitter in x and
                // y. z comes from the point itself because the jitter adds 0.
                transform.position = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
            }
        }
        else
        {
            if(UniqueObject<BGManager>.instance.GetBG() == BGManager.BG.ROAD)
            {
                moveState = customerManager.MOVE_STATE.MOVE;

                transform.position = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
            }
        }
    }

	/// <summary>
	/// Unlike Init, takes bg from the caller and always enters MOVE and sets a start position,
	/// whatever the current BG is. It does not set id, sprite or moveControlState.
	/// </summary>
	public void SetRandomPositionAndBG(BGManager.BG entryBG)
	{
		bg = entryBG;

		moveState = customerManager.MOVE_STATE.MOVE;


		if (bg == BGManager.BG.ROAD)
		{
			transform.position = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
		}
		else
		{
			transform.position = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
		}
	}

    /// <summary>
    /// Turns the customer into its kare form. isKare is set first, so it sticks even for a customer
    /// in GO_OUT, whose exit carries on unchanged. Otherwise the customer enters KARERU at step 0
    /// upright. With resetID true (the default) both id and sprite change, for example a new id 3
    /// loads "Textures/customer04k"; with false both are kept.
    /// </summary>
    public void SetKare(bool resetID = true)
    {
        isKare = true;

        if (moveState == customerManager.MOVE_STATE.GO_OUT)
        {
            return;
        }

        // Both kills are needed: oldTween may be a chained jump or a Sequence, and DOKill on the
        // transform also stops wobble loops, rotations and paths that were never stored in
        // oldTween. Without this the old motion would keep running next to the KARERU tween.
        oldTween.Kill();
        transform.DOKill();
        moveState = customerManager.MOVE_STATE.KARERU;
        moveControlState = 0;
		transform.rotation = Quaternion.identity;

		if (resetID)
        {
            // The id returned by customerManager.ChangeID2kare replaces the current one. Later
            // routines then read charaInfoList at the new id, and Tap reports, books and counts
            // coins for it.
            id = UniqueObject<customerManager>.instance.ChangeID2kare(id);
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Textures/customer" + (id + 1).ToString("D2") + "k");
		}
    }

    /// <summary>
    /// Handles an accepted tap. It plays a sound, reports the job, stops all motion, switches to
    /// GO_OUT, then adds a book entry, coins and possibly goods at the current position.
    /// </summary>
    private void Tap()
    {
        // Both the sound and the coin kind follow the isKare flag set by SetKare.
        if (isKare)
        {
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GAKI_BAD);
        }
        else
        {
            UniqueObject<SoundManager>.instance.PlaySE(SoundData.SE.GAKI_TAP);
        }

        // The job is passed as the enum member's name, so the string sent is "TOUCH_CUSTOMER".
        UniqueObject<workManager>.instance.FinishJob(workManager.JOB_TYPE.TOUCH_CUSTOMER.ToString(),id);

        oldTween.Kill();
        transform.DOKill();
        // GO_OUT with step 0 makes the next Update start the exit routine. From then on
        // OnMouseOver and SetKare also return early, so a second tap cannot repeat the rewards.
        moveState = customerManager.MOVE_STATE.GO_OUT;
        moveControlState = 0;
        transform.rotation = Quaternion.identity;


        //Book追加
        UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.CUSTOMER, id);

        // A kare customer yields exactly one kare coin. Others spawn normal coins, as many as
        // GetCreateCoinNum(id) returns; that loop bound is a call evaluated before every pass.
        if (isKare)
        {
            UniqueObject<coinManager>.instance.CreateKareCoin(transform.position);
        }
        else
        {
            //コイン生成.
            for (int i = 0; i < UniqueObject<customerManager>.instance.GetCreateCoinNum(id); ++i) {
                UniqueObject<coinManager>.instance.CreateCoin(transform.position);
        }
        }




		//グッズ生成.
		bool isCreateGoods = UniqueObject<goodsManager>.instance.AddTouchCount();

        // AddTouchCount decides whether this tap earns goods. GetNewGoods returning -1 means no
        // goods id was handed out, and then neither the book entry nor the goods object is
        // created.
        if (isCreateGoods)
        {
			int getGoodsId = UniqueObject<goodsManager>.instance.GetNewGoods();

			if (getGoodsId != -1)
			{
				UniqueObject<bookManager>.instance.Add(bookManager.CATEGORY.GOODS, getGoodsId);

				UniqueObject<goodsManager>.instance.Create(transform.position, getGoodsId);
			}
		}
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
		// In a debug build with auto play, each frame has a 1-in-500 chance to simulate a tap,
		// since int Random.Range excludes its upper bound and only 0 passes. At 60 frames per
		// second that averages one tap about every 8.3 s per customer.
		if (Debug.isDebugBuild && UniqueObject<debugManager>.instance.isAutoPlay && Random.Range(0, 500) < 1)
        {
            OnMouseOver();
        }

        //各々動きの更新.
        switch (moveState)
        {
            // Each routine is polled every frame. It starts its tween when the step is 0 and sets
            // step 1 immediately, so later frames do not start a second tween while the first one
            // runs.
            case customerManager.MOVE_STATE.CREATE:
                UpdateCreateMoveType();
                break;
            case customerManager.MOVE_STATE.MOVE:
                UpdateMoveType();
                break;
            case customerManager.MOVE_STATE.GO_OUT:
                UpdateGoOutMoveType();
                break;
            case customerManager.MOVE_STATE.KARERU:
                UpdateKareMoveType();
                break;
        }

        // Size and sorting order follow the current y each frame unless a routine has frozen them.
        if (!scaleMoveStop)
        {
            //スケール戻し.
            UpdateScale(transform.position.y);
        }
    }

    /// <summary>
    /// Plays the entry animation given by charaInfoList[id].createMoveType. Every type moves
    /// sideways in the direction of the camera's x, and all but F land at y -240; durations divide
    /// distance by createMoveSpeed except in F. Each type ends in step 3 (G passes through step 2
    /// first), where each frame has a 3% chance to reset rotation, unfreeze scale and hand over to
    /// MOVE at step 0. At 60 frames per second that wait averages about 33 frames, roughly half a
    /// second.
    /// </summary>
    private void UpdateCreateMoveType(){


		switch (UniqueObject<customerManager>.instance.charaInfoList[id].createMoveType)
        {
            case customerManager.CREATE_MOVE_TYPE.A:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    //生成位置から左右どちらかにはねあがって、かつ後半はねあがりが長くなって戻ってくる.
                    //タップしてきた方はあまりはねあがらない.

                    Vector3 goalPos = transform.position;
                    // The goal keeps the current x and drops to y -240. With the camera at x 0 and
                    // the customer at x 100, addPos becomes -150 and the first landing x is -50.
                    goalPos.y = moveMinY;

                    float addPos = 150.0f;
                    if (transform.localPosition.x > Camera.main.transform.position.x)
                    {
                        addPos *= -1;
                    }

                    //向き変更.
                    if (addPos > 0)
                    {
                        // This flips rather than assigns, so the result depends on the sign
                        // faceDirc already had.
                        faceDirc *= -1;
                    }

                    goalPos += new Vector3(addPos, 0.0f, 0.0f);

                    //スケール上書き.
                    UpdateScale(goalPos.y);
                    // The scale is computed at the landing y before freezing, so the sprite keeps
                    // its landing size through all three jumps: at y -240 rate is 1, giving scale
                    // 2 and sorting order 45.
                    scaleMoveStop = true;

                    // Duration is distance divided by createMoveSpeed, so a 300-unit jump at speed
                    // 600 lasts 0.5 s. A zero speed gives an infinite float duration.
                    float moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;
                    int jumpPower = 180;

                    // Each bounce starts in the previous bounce's OnComplete. The lambdas capture
                    // and change the same locals, so the second bounce has power 90 and addPos 75,
                    // and the third has power 45 and addPos 37.5, a total sideways shift of 262.5.
                    // Durations are stretched by 1.5 and 3, and each new tween replaces oldTween.
                    oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        //二回目.
                        jumpPower = (int)(jumpPower * 0.5f);
                        addPos *= 0.5f;
                        goalPos += new Vector3(addPos, 0.0f, 0.0f);
                        moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;

                        oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime * 1.5f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            //三回目.
                            jumpPower = (int)(jumpPower * 0.5f);
                            addPos *= 0.5f;
                            goalPos += new Vector3(addPos, 0.0f, 0.0f);
                            moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;

                            oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime * 3.0f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                moveControlState = 3;
                            });
                        });
					});
                }
                else if (moveControlState == 3)
                {
                    // A 3% chance per frame, so the length of the wait depends on the frame rate.
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        transform.rotation = Quaternion.identity;
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
            // B is one jump of 160 units with power 200, followed by the same random hand-off.
            case customerManager.CREATE_MOVE_TYPE.B:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    //後ろジャンプ.

                    Vector3 goalPos = transform.position;
                    goalPos.y = moveMinY;

                    float addPos = 160.0f;
                    if (transform.position.x > Camera.main.transform.position.x)
                    {
                        addPos *= -1;
                    }

                    //向き変更.
                    if (addPos > 0)
                    {
                        faceDirc *= -1;
                    }

                    goalPos += new Vector3(addPos, 0.0f, 0.0f);

                    //スケール上書き.
                    UpdateScale(goalPos.y);
                    scaleMoveStop = true;

                    float moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;
                    int jumpPower = 200;

                    oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        moveControlState = 3;
					});
                }
                else if (moveControlState == 3)
                {
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        transform.rotation = Quaternion.identity;
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
            // C jumps 250 units with power 400 and spins a full turn in 0.5 s starting halfway
            // through the jump. It then jumps on the spot with power 400/3 (about 133.3) for the
            // same duration. Its facing flips only when moving right.
            case customerManager.CREATE_MOVE_TYPE.C:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    //後ろジャンプ.

                    Vector3 goalPos = transform.position;
                    goalPos.y = moveMinY;

                    float addPos = 250.0f;
                    if (transform.position.x > Camera.main.transform.position.x)
                    {
                        addPos *= -1;
                    }

                    goalPos += new Vector3(addPos, 0.0f, 0.0f);

                    float moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;
                    int jumpPower = 400;

                    //回転.
                    if (goalPos.x > transform.position.x)
                    {
                        faceDirc *= -1;
                        // FastBeyond360 lets the tween make a whole 360-degree turn instead of
                        // treating 360 as no change. This spin is not kept in oldTween; Tap and
                        // SetKare stop it through transform.DOKill.
                        transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 0.5f, RotateMode.FastBeyond360).SetDelay(moveTime * 0.5f);
                    }
                    else
                    {
                        faceDirc *= 1;
                        transform.DORotate(new Vector3(0.0f, 0.0f, 360.0f), 0.5f, RotateMode.FastBeyond360).SetDelay(moveTime * 0.5f);
                    }

                    //スケール上書き.
                    UpdateScale(goalPos.y);
                    scaleMoveStop = true;

                    oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        // The second jump targets the position at the moment the first one ends,
                        // so it lands where it took off.
                        oldTween = transform.DOJump(transform.position, jumpPower / 3.0f, 1, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            moveControlState = 3;
                        });
                    });


				}
                else if (moveControlState == 3)
                {
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        transform.rotation = Quaternion.identity;
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
            // D snaps straight to y -240, then slides 160 units with a looping 0.2 s wobble that
            // is killed when the slide ends. It assigns faceDirc outright and never freezes scale,
            // so Update keeps rescaling, which at a constant y of -240 gives a constant size.
            case customerManager.CREATE_MOVE_TYPE.D:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPos = transform.position;
                    goalPos.y = moveMinY;

                    // Snapping first makes the following distance purely horizontal, so moveTime
                    // is simply 160 / createMoveSpeed.
                    transform.position = goalPos;

                    float addPos = 0.0f;
                    if (transform.position.x > Camera.main.transform.position.x)
                    {
                        faceDirc = 1.0f;
                        addPos = -160.0f;

                    }
                    else
                    {
                        faceDirc = -1.0f;
                        addPos = 160.0f;
                    }

                    goalPos += new Vector3(addPos, 0.0f, 0.0f);

                    float moveTime = Vector3.Distance(goalPos, transform.position) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;

                    // SetLoops(-1) repeats forever, so the wobble stops only through the Kill in
                    // OnComplete or a DOKill on the transform.
                    Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), 0.2f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);
                    oldTween = transform.DOMove(goalPos, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        punchRotTween.Kill();
                        moveControlState = 3;
                    });
				}
				else if (moveControlState == 3)
                {
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        transform.rotation = Quaternion.identity;
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
            // E jumps with power 100 to a point 200 units sideways and 200 above y -240, then
            // drops the 200 units. The two tweens are chained in a Sequence.
            case customerManager.CREATE_MOVE_TYPE.E:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPos = transform.position;
                    goalPos.y = moveMinY;

                    float addPos = 200.0f;
                    if (transform.position.x > Camera.main.transform.position.x)
                    {
                        addPos *= -1;
                    }

                    //向き変更.
                    if (addPos > 0)
                    {
                        faceDirc *= -1;
                    }

                    //スケール上書き.
                    UpdateScale(goalPos.y);
                    // The scale is taken at y -240 before goalPos gains its 200 lift, so the
                    // sprite keeps its final landing size during the whole move.
                    scaleMoveStop = true;

                    goalPos += new Vector3(addPos, 200.0f, 0.0f);
                    float moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;
                    int jumpPower = 100;
                    oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime).SetEase(Ease.Linear);
                    
                    Sequence seq = DOTween.Sequence();
                    seq.Append(oldTween);
                    goalPos += new Vector3(0.0f, -200.0f, 0.0f);
                    // This time is measured from the current position, not from the end of the
                    // jump, to the final point, then cut to a tenth. With the customer at
                    // (0,-240), addPos 200 and speed 400, the drop lasts 0.1 * 200 / 400 = 0.05 s.
                    moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;
                    seq.Append(transform.DOMove(goalPos, moveTime * 0.1f));
                    // oldTween now points at the Sequence, so one kill stops both parts.
                    oldTween = seq;
                    seq.OnComplete(()=> {
                        moveControlState = 3;
                    });
				}
				else if (moveControlState == 3)
                {
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        transform.rotation = Quaternion.identity;
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
            // F follows a six-point Catmull-Rom curve relative to the start that ends 350 units
            // sideways and 300 below. Its duration is createMoveSpeed * 0.5 used directly as
            // seconds, and the wobble loop uses the same period. Scale is frozen at the size for y
            // -240, and rotation is reset when the path ends.
            case customerManager.CREATE_MOVE_TYPE.F:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPos = transform.position;
                    goalPos.y = moveMinY;

                    Vector3[] points;
                    Tween punchRotTween;
                    if (transform.position.x > Camera.main.transform.position.x)
                    {
                        points = new Vector3[] {
                            transform.position + new Vector3(-120,37,0),
                            transform.position + new Vector3(-159,-15.7f,0),
                            transform.position + new Vector3(-212,-10,0),
                            transform.position + new Vector3(-259,-113,0),
                            transform.position + new Vector3(-289,-140,0),
                            transform.position + new Vector3(-350,-300,0),
                        };
                        faceDirc = 1.0f;
                        punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed * 0.5f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);
                    }
                    else
                    {
                        points = new Vector3[] {
                            transform.position + new Vector3(120,37,0),
                            transform.position + new Vector3(159,-15.7f,0),
                            transform.position + new Vector3(212,-10,0),
                            transform.position + new Vector3(259,-113,0),
                            transform.position + new Vector3(289,-140,0),
                            transform.position + new Vector3(350,-300,0),
                        };
                        punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, -10.0f), UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed * 0.5f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);
                        faceDirc = -1.0f;
                    }

                    //スケール上書き.
                    UpdateScale(moveMinY);
                    scaleMoveStop = true;

                    // This path tween is not stored in oldTween; Tap and SetKare still stop it
                    // through transform.DOKill.
                    transform.DOPath(points, UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed * 0.5f, PathType.CatmullRom,PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        moveControlState = 3;
                        punchRotTween.Kill();
                        transform.rotation = Quaternion.identity;
                    });

				}
				else if (moveControlState == 3)
                {
                    // F already reset its rotation when the path completed, so this hand-off only
                    // unfreezes scale and switches state.
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
            // G snaps to y -240 and jumps 280 units with power 180 while turning 90 degrees. It
            // then hops 56 units with power 36 (180 * 0.2 cast to int), over 2.5 times that hop's
            // distance time, while shaking with a punch rotation. Step 2 then turns it back
            // upright.
            case customerManager.CREATE_MOVE_TYPE.G:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPos = transform.position;
                    goalPos.y = moveMinY;

                    transform.position = goalPos;


                    float addPos = 280.0f;
                    if (transform.position.x > Camera.main.transform.position.x)
                    {
                        addPos *= -1;
                    }

                    //向き変更.
                    if (addPos > 0)
                    {
                        faceDirc *= -1;
                    }

                    goalPos += new Vector3(addPos, 0.0f, 0.0f);

                    //スケール上書き.
                    UpdateScale(goalPos.y);
                    scaleMoveStop = true;

                    float moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;
                    int jumpPower = 180;

                    transform.DORotate(new Vector3(0.0f, 0.0f, 90.0f), moveTime, RotateMode.FastBeyond360);
                    oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        //二回目.
                        jumpPower = (int)(jumpPower * 0.2f);
                        addPos *= 0.2f;
                        goalPos += new Vector3(addPos, 0.0f, 0.0f);
                        moveTime = Vector3.Distance(transform.position, goalPos) / UniqueObject<customerManager>.instance.charaInfoList[id].createMoveSpeed;

                        transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), moveTime * 2.5f, 10, 1.0f);

                        oldTween = transform.DOJump(goalPos, jumpPower, 1, moveTime * 2.5f).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            moveControlState = 2;
                        });
					});
				}
                else if (moveControlState == 2)
                {
                    // Step 1 is set before the 3.5 s bounce-eased return starts, so later frames
                    // do not start it again. The return ends in step 3.
                    moveControlState = 1;
                    transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 3.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutBounce).OnComplete(() =>
                    {
                        moveControlState = 3;
                    });
                }
                else if (moveControlState == 3)
                {
                    if (Random.Range(0.0f, 100.0f) < 3.0f)
                    {
                        transform.rotation = Quaternion.identity;
                        scaleMoveStop = false;
                        moveControlState = 0;
                        moveState = customerManager.MOVE_STATE.MOVE;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Moves the customer between random points of its bg group using charaInfoList[id].moveType,
    /// with times derived from moveSpeed. Each type picks a goal, faces it, runs its tweens under
    /// step 1 and then waits in an idle step: 3 for A, 4 for C and 2 for the others. In that idle
    /// step each frame has a 3% chance to return to step 0 and pick a new goal.
    /// </summary>
    private void UpdateMoveType(){

		//move.

		switch (UniqueObject<customerManager>.instance.charaInfoList[id].moveType)
        {
            case customerManager.MOVE_TYPE.A:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        // The goal is a random point of the bg's group plus up to 20 units of
                        // jitter, the same rule Init uses for the start.
                        if(bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        //Vector3をFloatに変換しないと誤差が出る.
                        goalPoint.z = 0.0f;

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            // Facing rule shared by every MOVE type: a goal to the right gives -1,
                            // otherwise 1. UpdateScale applies it later in the same Update.
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        // This 0.2 s punch rotation loops as a walking wobble until OnComplete
                        // kills it.
                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), 0.2f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);

                        // Walk time is distance divided by moveSpeed, so 120 units at speed 60
                        // take 2 s.
                        float moveTime = Vector3.Distance(transform.position, goalPoint) / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;
                        oldTween = transform.DOMove(goalPoint, moveTime).SetEase(Ease.Linear).OnComplete(() => {
                            // Scale is frozen during the closing hop so the hop's y change does
                            // not resize the sprite. The hop lands back on its start point in half
                            // the walk time, after which scale resumes and step 3 waits.
                            scaleMoveStop = true;
                            moveControlState = 2;
                            punchRotTween.Kill();
							transform.rotation = Quaternion.identity;
                            //移動終了した時にジャンプさせる.
                            oldTween = transform.DOJump(transform.position, 40.0f, 1, moveTime * 0.5f).SetEase(Ease.Linear).OnComplete(() =>
                            {
                                scaleMoveStop = false;
                                moveControlState = 3;
                            });
                        });
                        break;
                    case 3:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
            // B is the plain walk: same goal and wobble, with the idle wait in step 2.
            case customerManager.MOVE_TYPE.B:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        if (bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), 0.2f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);

                        float moveTime = Vector3.Distance(transform.position, goalPoint) / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;
                        oldTween = transform.DOMove(goalPoint, moveTime).SetEase(Ease.Linear).OnComplete(() => {
                            moveControlState = 2;
                            punchRotTween.Kill();
							transform.rotation = Quaternion.identity;

                        });
                        break;
                    case 2:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
            // C walks to the goal, traces a small figure-eight around it for three times the walk
            // time, then hops 60 with scale frozen before idling in step 4.
            case customerManager.MOVE_TYPE.C:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        if (bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), 0.2f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);


                        float moveTime = Vector3.Distance(transform.position, goalPoint) / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;
                        oldTween = transform.DOMove(goalPoint, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            moveControlState = 2;
                            punchRotTween.Kill();
							transform.rotation = Quaternion.identity;


                            // The points loop right and then left, each loop returning to the
                            // centre, so the path ends exactly where it began.
                            Vector3[] points = new Vector3[] {
                                transform.position + new Vector3(2.5f,2.5f,0),
                                transform.position + new Vector3(5.0f,0,0),
                                transform.position + new Vector3(2.5f,-2.5f,0),
                                transform.position,
                                transform.position + new Vector3(-2.5f,2.5f,0),
                                transform.position + new Vector3(-5.0f,0,0),
                                transform.position + new Vector3(-2.5f,-2.5f,0),
                                transform.position,
                            };
                            oldTween = transform.DOPath(points, moveTime*3.0f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() => {

                                //終了した時にジャンプさせる.
                                scaleMoveStop = true;
                                moveControlState = 3;
                                oldTween = transform.DOLocalJump(transform.position, 60.0f, 1, moveTime).SetEase(Ease.Linear).OnComplete(() =>
                                {
                                    scaleMoveStop = false;
                                    moveControlState = 4;
                                });
                            });
                        });
                        break;
                    case 2:
                        // While the figure-eight runs, facing follows each frame's x change
                        // against oldPosition. A frame with no x change counts as rightward and
                        // gives -1.
                        if(transform.position.x - oldPosition.x < 0)
                        {
                            faceDirc = 1;
                        }
                        else
                        {
                            faceDirc = -1;
                        }
                        oldPosition = transform.position;
                        break;
                    case 4:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
            // D first backs off 20 units away from the goal with OutQuint over the full walk time,
            // wobbling twice for a quarter of that time each. It then runs to the goal with
            // OutCirc and a looping wobble of 0.4 times the walk time, so the whole move takes
            // twice the walk time.
            case customerManager.MOVE_TYPE.D:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        if (bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        // This is the unit direction to the goal; times -20 it gives the back-off
                        // step. A goal straight to the right gives a back-off of 20 to the left.
                        Vector3 normalGoalPoint = goalPoint - transform.position;
                        normalGoalPoint.Normalize();
                        //Vector3をFloatに変換しないと誤差が出る.
                        normalGoalPoint.z = 0.0f;


                        float moveTime = Vector3.Distance(transform.position, goalPoint) / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;

                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), moveTime / 4.0f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(2);
                        oldTween = transform.DOMove(transform.position + normalGoalPoint * -20.0f, moveTime).SetEase(Ease.OutQuint).OnComplete(() => {

							transform.rotation = Quaternion.identity;

							// Assigning the captured variable means the inner OnComplete kills
							// this new looping wobble rather than the finished one.
							punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), moveTime * 0.4f, 0, 1.0f).SetEase(Ease.InOutCubic).SetLoops(-1);
                            oldTween = transform.DOMove(goalPoint, moveTime).SetEase(Ease.OutCirc).OnComplete(() => {
                                moveControlState = 2;
                                punchRotTween.Kill();
								transform.rotation = Quaternion.identity;
                            });
                        });
                        break;
                    case 2:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
            // E walks a Catmull-Rom path through nine points at 10% steps along the straight line,
            // each pushed by a random offset of up to 10 in x and y, and ends exactly on the goal.
            case customerManager.MOVE_TYPE.E:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        if (bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        Vector3 direcGoalPoint = goalPoint - transform.position;
                        //Vector3をFloatに変換しないと誤差が出る.
                        direcGoalPoint.z = 0.0f;


                        Vector3[] posPoints = new Vector3[9];
                        Vector3 randomPoiPosPower = Vector3.zero;
                        for (int i = 0; i < posPoints.Length; ++i)
                        {
                            posPoints[i] = new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-10.0f, 10.0f) , 0.0f);

                            // The absolute offsets are summed to pad the distance used for timing,
                            // so the detours do not speed up the walk. For example, 100 units plus
                            // offsets summing 45 in x and 40 in y gives 185 / moveSpeed; the
                            // padding is at most 9 * 10 * 2 = 180.
                            randomPoiPosPower += new Vector3(Mathf.Abs(posPoints[i].x),Mathf.Abs(posPoints[i].y), posPoints[i].z);
                        }

                        float basePoiDist = Vector3.Distance(transform.position, goalPoint);
                        float modPoiDist = basePoiDist + randomPoiPosPower.x + randomPoiPosPower.y;
                        float moveTime = modPoiDist / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;

                        // The wobble period is half the walk time, so the looping punch swings
                        // about twice per walk.
                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), moveTime * 0.5f, 0, 1.0f).SetEase(Ease.Linear).SetLoops(-1);

                        Vector3[] movePoints = new Vector3[] {
                            transform.position + direcGoalPoint * 0.1f + posPoints[0],
                            transform.position + direcGoalPoint * 0.2f + posPoints[1],
                            transform.position + direcGoalPoint * 0.3f + posPoints[2],
                            transform.position + direcGoalPoint * 0.4f + posPoints[3],
                            transform.position + direcGoalPoint * 0.5f + posPoints[4],
                            transform.position + direcGoalPoint * 0.6f + posPoints[5],
                            transform.position + direcGoalPoint * 0.7f + posPoints[6],
                            transform.position + direcGoalPoint * 0.8f + posPoints[7],
                            transform.position + direcGoalPoint * 0.9f + posPoints[8],
                            goalPoint
                        };
                        oldTween = transform.DOPath(movePoints, moveTime, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            moveControlState = 2;
                            punchRotTween.Kill();
							transform.rotation = Quaternion.identity;
                        });
                        break;
                    case 2:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
            // F uses E's path and timing, but first tilts to -30 degrees and wobbles 60 degrees at
            // a fifth of the walk time. It is set upright when the path ends.
            case customerManager.MOVE_TYPE.F:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        if (bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        Vector3 direcGoalPoint = goalPoint - transform.position;

                        Vector3[] posPoints = new Vector3[9];
                        Vector3 randomPoiPosPower = Vector3.zero;
                        for (int i = 0; i < posPoints.Length; ++i)
                        {
                            posPoints[i] = new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-10.0f, 10.0f), 0.0f);

                            randomPoiPosPower += new Vector3(Mathf.Abs(posPoints[i].x), Mathf.Abs(posPoints[i].y), posPoints[i].z);
                        }

                        float basePoiDist = Vector3.Distance(transform.position, goalPoint);
                        float modPoiDist = basePoiDist + randomPoiPosPower.x + randomPoiPosPower.y;
                        float moveTime = modPoiDist / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;


                        transform.rotation = Quaternion.Euler(0.0f, 0.0f, -30.0f);

                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 60.0f), moveTime * 0.2f, 0, 1.0f).SetEase(Ease.Linear).SetLoops(-1);

                        Vector3[] movePoints = new Vector3[] {
                            transform.position + direcGoalPoint * 0.1f + posPoints[0],
                            transform.position + direcGoalPoint * 0.2f + posPoints[1],
                            transform.position + direcGoalPoint * 0.3f + posPoints[2],
                            transform.position + direcGoalPoint * 0.4f + posPoints[3],
                            transform.position + direcGoalPoint * 0.5f + posPoints[4],
                            transform.position + direcGoalPoint * 0.6f + posPoints[5],
                            transform.position + direcGoalPoint * 0.7f + posPoints[6],
                            transform.position + direcGoalPoint * 0.8f + posPoints[7],
                            transform.position + direcGoalPoint * 0.9f + posPoints[8],
                            goalPoint
                        };
                        oldTween = transform.DOPath(movePoints, moveTime, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            moveControlState = 2;
                            punchRotTween.Kill();
							transform.rotation = Quaternion.identity;
                        });
                        break;
                    case 2:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
            // G matches F except for a -25 degree tilt and a 50 degree wobble at half the walk
            // time.
            case customerManager.MOVE_TYPE.G:
                switch (moveControlState)
                {
                    case 0:
                        moveControlState = 1;

                        Vector3 goalPoint;
                        if (bg == BGManager.BG.ROAD)
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj1[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj1.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }
                        else
                        {
                            goalPoint = UniqueObject<customerManager>.instance.randomMovePointGrpObj2[Random.Range(0, UniqueObject<customerManager>.instance.randomMovePointGrpObj2.Length)].transform.position + new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);
                        }

                        if (goalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }

                        Vector3 direcGoalPoint = goalPoint - transform.position;

                        Vector3[] posPoints = new Vector3[9];
                        Vector3 randomPoiPosPower = Vector3.zero;
                        for (int i = 0; i < posPoints.Length; ++i)
                        {
                            posPoints[i] = new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-10.0f, 10.0f), 0.0f);

                            randomPoiPosPower += new Vector3(Mathf.Abs(posPoints[i].x), Mathf.Abs(posPoints[i].y), posPoints[i].z);
                        }

                        float basePoiDist = Vector3.Distance(transform.position, goalPoint);
                        float modPoiDist = basePoiDist + randomPoiPosPower.x + randomPoiPosPower.y;
                        float moveTime = modPoiDist / UniqueObject<customerManager>.instance.charaInfoList[id].moveSpeed;


                        transform.rotation = Quaternion.Euler(0.0f, 0.0f, -25.0f);

                        Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 50.0f), moveTime * 0.5f, 0, 1.0f).SetEase(Ease.Linear).SetLoops(-1);

                        Vector3[] movePoints = new Vector3[] {
                            transform.position + direcGoalPoint * 0.1f + posPoints[0],
                            transform.position + direcGoalPoint * 0.2f + posPoints[1],
                            transform.position + direcGoalPoint * 0.3f + posPoints[2],
                            transform.position + direcGoalPoint * 0.4f + posPoints[3],
                            transform.position + direcGoalPoint * 0.5f + posPoints[4],
                            transform.position + direcGoalPoint * 0.6f + posPoints[5],
                            transform.position + direcGoalPoint * 0.7f + posPoints[6],
                            transform.position + direcGoalPoint * 0.8f + posPoints[7],
                            transform.position + direcGoalPoint * 0.9f + posPoints[8],
                            goalPoint
                        };
                        oldTween = transform.DOPath(movePoints, moveTime, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            moveControlState = 2;
                            punchRotTween.Kill();
							transform.rotation = Quaternion.identity;
                        });
                        break;
                    case 2:
                        if (Random.Range(0.0f, 100.0f) < 3.0f)
                        {
                            moveControlState = 0;
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Plays the exit animation given by charaInfoList[id].goOutMoveType. Each type ends by
    /// destroying the game object in its last OnComplete. Step 1 is set at once so the exit starts
    /// only once, and there is no later step. All types except C head for one of customerManager's
    /// randomGoOutPointObj positions, while C follows its own curve upward.
    /// </summary>
    private void UpdateGoOutMoveType()
    {
        switch (UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveType)
        {
            case customerManager.GO_OUT_MOVE_TYPE.A:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPoint = UniqueObject<customerManager>.instance.randomGoOutPointObj[Random.Range(0, UniqueObject<customerManager>.instance.randomGoOutPointObj.Length)].transform.position;

                    Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 20.0f), 0.2f, 0, 1.0f).SetEase(Ease.InQuint).SetLoops(-1);

                    if (goalPoint.x - transform.position.x > 0)
                    {
                        faceDirc = -1;
                    }
                    else
                    {
                        faceDirc = 1;
                    }

                    // goOutMoveSpeed divides the distance here and in B, F and G, but C, D and E
                    // use it directly as seconds.
                    float moveTime = Vector3.Distance(transform.position, goalPoint) / UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed;
                    // InCubic starts slow and accelerates toward the exit point.
                    transform.DOMove(goalPoint, moveTime).SetEase(Ease.InCubic).OnComplete(() =>
                    {
                        Destroy(gameObject);
                    });
                }
                break;
            case customerManager.GO_OUT_MOVE_TYPE.B:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPoint = UniqueObject<customerManager>.instance.randomGoOutPointObj[Random.Range(0, UniqueObject<customerManager>.instance.randomGoOutPointObj.Length)].transform.position;

                    if (goalPoint.x - transform.position.x > 0)
                    {
                        faceDirc = -1;
                    }
                    else
                    {
                        faceDirc = 1;
                    }


                    Tween punchRotTween = transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 20.0f), 0.2f, 0, 1.0f).SetEase(Ease.InQuint).SetLoops(-1);

                    float moveTime = Vector3.Distance(transform.position, goalPoint) / UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed;
                    // InBack pulls slightly backward before accelerating out.
                    transform.DOMove(goalPoint, moveTime).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        Destroy(gameObject);

                    });
                }
                break;
            // C picks left or right with equal chance and follows a seven-point curve that rises
            // 1123.5 above the start while turning a full circle in 1 s. The path lasts
            // goOutMoveSpeed seconds, and scale is frozen at the starting size.
            case customerManager.GO_OUT_MOVE_TYPE.C:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3[] points;
                    // A float draw below 50 out of 100 gives the even left/right split.
                    if (Random.Range(0.0f, 100.0f) < 50.0f)
                    {
                        points = new Vector3[] {
                            transform.position + new Vector3(-60,-80,0),
                            transform.position + new Vector3(-120,0,0),
                            transform.position + new Vector3(-152.2f,58,0),
                            transform.position + new Vector3(-197,144,0),
                            transform.position + new Vector3(-230,250.2f,0),
                            transform.position + new Vector3(-364.33f,486.931f,0),
                            transform.position + new Vector3(-447.1f,1123.5f,0),
                        };
                        faceDirc = 1.0f;
                        transform.DORotate(new Vector3(0.0f, 0.0f, 360.0f), 1.0f, RotateMode.FastBeyond360);
                    }
                    else
                    {
                        points = new Vector3[] {
                            transform.position + new Vector3(60,-80,0),
                            transform.position + new Vector3(120,0,0),
                            transform.position + new Vector3(152.2f,58,0),
                            transform.position + new Vector3(197,144,0),
                            transform.position + new Vector3(230,250.2f,0),
                            transform.position + new Vector3(364.33f,486.931f,0),
                            transform.position + new Vector3(447.1f,1123.5f,0),
                        };
                        faceDirc = -1.0f;
                        transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 1.0f, RotateMode.FastBeyond360);
                    }

                    //スケール上書き.
                    UpdateScale(transform.position.y);
                    scaleMoveStop = true;

                    transform.DOPath(points, UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed, PathType.CatmullRom,PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Destroy(gameObject);
                    });
                }
                break;
            // D first hops 80 units left or right at random with power 80 over 0.8 *
            // goOutMoveSpeed seconds. It then runs to a random exit point over goOutMoveSpeed
            // seconds with a looping wobble.
            case customerManager.GO_OUT_MOVE_TYPE.D:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPoint = transform.position;
                    goalPoint.y = transform.position.y;

                    float addPos = 80.0f;
                    if (Random.Range(0.0f, 100.0f) < 50.0f)
                    {
                        addPos *= -1;
                    }

                    //向き変更.
                    if (addPos > 0)
                    {
                        // Only a leftward hop flips faceDirc; a rightward hop keeps the current
                        // sign.
                        faceDirc *= 1.0f;
                    }
                    else
                    {
                        faceDirc *= -1.0f;
                    }

                    //スケール上書き.
                    UpdateScale(goalPoint.y);
                    scaleMoveStop = true;

                    int jumpPower = 80;

                    // The hop lands at the start y because goalPoint keeps the current position;
                    // only x changes by addPos.
                    transform.DOJump(goalPoint + new Vector3(addPos, 0.0f, 0.0f), jumpPower, 1, UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed * 0.8f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Vector3 resultGoalPoint = UniqueObject<customerManager>.instance.randomGoOutPointObj[Random.Range(0, UniqueObject<customerManager>.instance.randomGoOutPointObj.Length)].transform.position;

                        transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 10.0f), 0.2f, 0, 1.0f).SetEase(Ease.InQuint).SetLoops(-1);

                        if (resultGoalPoint.x - transform.position.x > 0)
                        {
                            faceDirc = -1;
                        }
                        else
                        {
                            faceDirc = 1;
                        }
                        //スケール上書き.
                        UpdateScale(transform.position.y);

                        // scaleMoveStop stays true, so the UpdateScale call just above fixes the
                        // size from the hop's landing y for the rest of the exit.
                        transform.DOMove(resultGoalPoint, UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed).SetEase(Ease.InCubic).OnComplete(() =>
                        {
                            Destroy(gameObject);
                        });
                    });
				}
                break;
            // E leaps in a high arc (power 600) over goOutMoveSpeed seconds while spinning a full
            // turn in half that time. The target x comes from a random exit point and the y from
            // randomGoOutPointObj[2], so that array needs at least three entries.
            case customerManager.GO_OUT_MOVE_TYPE.E:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPoint = UniqueObject<customerManager>.instance.randomGoOutPointObj[Random.Range(0, UniqueObject<customerManager>.instance.randomGoOutPointObj.Length)].transform.position;
                    goalPoint.y = UniqueObject<customerManager>.instance.randomGoOutPointObj[2].transform.position.y;

                    if (goalPoint.x > transform.position.x)
                    {
                        faceDirc *= -1;
                        transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed * 0.5f, RotateMode.FastBeyond360);
                    }
                    else
                    {
                        faceDirc *= 1;
                        transform.DORotate(new Vector3(0.0f, 0.0f, 360.0f), UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed * 0.5f, RotateMode.FastBeyond360);
                    }

                    //スケール上書き.
                    UpdateScale(transform.position.y);
                    scaleMoveStop = true;

                    int jumpPower = 600;

                    oldTween = transform.DOJump(goalPoint, jumpPower, 1, UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Destroy(gameObject);
                    });
				}
                break;
            // F walks a jittery path of 18 points at 5% steps from 10% to 95%, with offsets of up
            // to 20, tilted to -4 degrees, and ends on the exit point. Timing is padded like the
            // MOVE paths, by at most 18 * 20 * 2 = 720, and scale keeps following y.
            case customerManager.GO_OUT_MOVE_TYPE.F:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPoint = UniqueObject<customerManager>.instance.randomGoOutPointObj[Random.Range(0, UniqueObject<customerManager>.instance.randomGoOutPointObj.Length)].transform.position;

                    if (goalPoint.x - transform.position.x > 0)
                    {
                        faceDirc = -1;
                    }
                    else
                    {
                        faceDirc = 1;
                    }

                    Vector3 direcGoalPoint = goalPoint - transform.position;

                    Vector3[] posPoints = new Vector3[18];
                    Vector3 randomPoiPosPower = Vector3.zero;
                    for (int i = 0; i < posPoints.Length; ++i)
                    {
                        posPoints[i] = new Vector3(Random.Range(-20.0f, 20.0f), Random.Range(-20.0f, 20.0f), 0.0f);

                        randomPoiPosPower += new Vector3(Mathf.Abs(posPoints[i].x), Mathf.Abs(posPoints[i].y), posPoints[i].z);
                    }

                    float basePoiDist = Vector3.Distance(transform.position, goalPoint);
                    float modPoiDist = basePoiDist + randomPoiPosPower.x + randomPoiPosPower.y;
                    float moveTime = modPoiDist / UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed;

                    transform.rotation = Quaternion.Euler(0.0f, 0.0f, -4.0f);

                    Vector3[] movePoints = new Vector3[] {
                            transform.position + direcGoalPoint * 0.1f + posPoints[0],
                            transform.position + direcGoalPoint * 0.15f + posPoints[1],
                            transform.position + direcGoalPoint * 0.2f + posPoints[2],
                            transform.position + direcGoalPoint * 0.25f + posPoints[3],
                            transform.position + direcGoalPoint * 0.3f + posPoints[4],
                            transform.position + direcGoalPoint * 0.35f + posPoints[5],
                            transform.position + direcGoalPoint * 0.4f + posPoints[6],
                            transform.position + direcGoalPoint * 0.45f + posPoints[7],
                            transform.position + direcGoalPoint * 0.5f + posPoints[8],
                            transform.position + direcGoalPoint * 0.55f + posPoints[9],
                            transform.position + direcGoalPoint * 0.6f + posPoints[10],
                            transform.position + direcGoalPoint * 0.65f + posPoints[11],
                            transform.position + direcGoalPoint * 0.7f + posPoints[12],
                            transform.position + direcGoalPoint * 0.75f + posPoints[13],
                            transform.position + direcGoalPoint * 0.8f + posPoints[14],
                            transform.position + direcGoalPoint * 0.85f + posPoints[15],
                            transform.position + direcGoalPoint * 0.9f + posPoints[16],
                            transform.position + direcGoalPoint * 0.95f + posPoints[17],
                            goalPoint
                        };
                    oldTween = transform.DOPath(movePoints, moveTime, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Destroy(gameObject);
                    });
                }
                break;
            // G matches F but uses offsets of up to 10, so the padding is at most 360, and a -5
            // degree tilt.
            case customerManager.GO_OUT_MOVE_TYPE.G:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Vector3 goalPoint = UniqueObject<customerManager>.instance.randomGoOutPointObj[Random.Range(0, UniqueObject<customerManager>.instance.randomGoOutPointObj.Length)].transform.position;

                    if (goalPoint.x - transform.position.x > 0)
                    {
                        faceDirc = -1;
                    }
                    else
                    {
                        faceDirc = 1;
                    }
                    Vector3 direcGoalPoint = goalPoint - transform.position;

                    Vector3[] posPoints = new Vector3[18];
                    Vector3 randomPoiPosPower = Vector3.zero;
                    for (int i = 0; i < posPoints.Length; ++i)
                    {
                        posPoints[i] = new Vector3(Random.Range(-10.0f, 10.0f), Random.Range(-10.0f, 10.0f), 0.0f);

                        randomPoiPosPower += new Vector3(Mathf.Abs(posPoints[i].x), Mathf.Abs(posPoints[i].y), posPoints[i].z);
                    }

                    float basePoiDist = Vector3.Distance(transform.position, goalPoint);
                    float modPoiDist = basePoiDist + randomPoiPosPower.x + randomPoiPosPower.y;
                    float moveTime = modPoiDist / UniqueObject<customerManager>.instance.charaInfoList[id].goOutMoveSpeed;

                    transform.rotation = Quaternion.Euler(0.0f, 0.0f, -5.0f);

                    Vector3[] movePoints = new Vector3[] {
                            transform.position + direcGoalPoint * 0.1f + posPoints[0],
                            transform.position + direcGoalPoint * 0.15f + posPoints[1],
                            transform.position + direcGoalPoint * 0.2f + posPoints[2],
                            transform.position + direcGoalPoint * 0.25f + posPoints[3],
                            transform.position + direcGoalPoint * 0.3f + posPoints[4],
                            transform.position + direcGoalPoint * 0.35f + posPoints[5],
                            transform.position + direcGoalPoint * 0.4f + posPoints[6],
                            transform.position + direcGoalPoint * 0.45f + posPoints[7],
                            transform.position + direcGoalPoint * 0.5f + posPoints[8],
                            transform.position + direcGoalPoint * 0.55f + posPoints[9],
                            transform.position + direcGoalPoint * 0.6f + posPoints[10],
                            transform.position + direcGoalPoint * 0.65f + posPoints[11],
                            transform.position + direcGoalPoint * 0.7f + posPoints[12],
                            transform.position + direcGoalPoint * 0.75f + posPoints[13],
                            transform.position + direcGoalPoint * 0.8f + posPoints[14],
                            transform.position + direcGoalPoint * 0.85f + posPoints[15],
                            transform.position + direcGoalPoint * 0.9f + posPoints[16],
                            transform.position + direcGoalPoint * 0.95f + posPoints[17],
                            goalPoint
                        };

                    oldTween = transform.DOPath(movePoints, moveTime, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        Destroy(gameObject);
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Runs the looping idle of a KARERU customer chosen by charaInfoList[id].kareMoveType. Each
    /// type starts one endlessly looping tween at step 0 and moves to step 1, and the loop runs
    /// until a tap kills it or the object is destroyed. Only type E does more work on later frames.
    /// </summary>
    private void UpdateKareMoveType()
    {
        switch (UniqueObject<customerManager>.instance.charaInfoList[id].kareMoveType)
        {
            case customerManager.KARE_MOVE_TYPE.A:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    // Hops 20 units on the spot every 0.19 s.
                    oldTween = transform.DOLocalJump(transform.position, 20.0f, 1, 0.19f).SetEase(Ease.Linear).SetLoops(-1);
                }
                break;
            case customerManager.KARE_MOVE_TYPE.B:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    // Joined tweens run together, so each 0.3 s loop is a 0.08 s sideways shake of
                    // 10 units alongside a rotation back to upright.
                    Sequence seq = DOTween.Sequence();
                    seq.Append(transform.DOPunchPosition(new Vector3(10.0f, 0.0f, 0.0f), 0.08f, 10, 1));
                    seq.Join(transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.3f, RotateMode.Fast));


                    oldTween = seq.SetLoops(-1);

                }
                break;
            case customerManager.KARE_MOVE_TYPE.C:
                if (moveControlState == 0)
                {
                    // Scale is frozen before the slow 40-unit vertical punch, so its y movement
                    // over 7 s does not resize the sprite.
                    scaleMoveStop = true;
                    moveControlState = 1;

                    oldTween = transform.DOPunchPosition(new Vector3(0, 40.0f, 0), 7.0f, 0, 1.0f).SetEase(Ease.InOutQuad).SetLoops(-1);
                    // Alpha starts at 0.6, fades to 0.25 over 3 s and back over 3 s, a 6 s loop
                    // driven through getter and setter lambdas on spriteRenderer.
                    spriteRenderer.color = new Color(1.0f, 1.0f, 1.0f, 0.6f);
                    Sequence seq = DOTween.Sequence();
                    seq.Append(DOTween.ToAlpha(() => {
                        return spriteRenderer.color;
                    }, color =>
                    {
                        spriteRenderer.color = color;
                    }, 0.25f, 3.0f).SetEase(Ease.Linear));

                    seq.Append(DOTween.ToAlpha(() => {
                        return spriteRenderer.color;
                    }, color =>
                    {
                        spriteRenderer.color = color;
                    }, 0.6f, 3.0f).SetEase(Ease.Linear));

                    // SetTarget(transform) ties this Sequence to the transform, so the
                    // transform.DOKill in Tap reaches it even though it is not stored in oldTween.
                    seq.SetLoops(-1).SetTarget(transform);
                }
                break;
            case customerManager.KARE_MOVE_TYPE.D:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    Sequence seq = DOTween.Sequence();

                    // Each 0.8 s loop is a 0.08 s shake of 20 degrees alongside a return to
                    // upright.
                    seq.Append(transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 20.0f), 0.08f, 10, 1));
                    seq.Join(transform.DORotate(new Vector3(0.0f, 0.0f, 0.0f), 0.8f, RotateMode.Fast));

                    oldTween = seq.SetLoops(-1);

                }
                break;
            case customerManager.KARE_MOVE_TYPE.E:
                if (moveControlState == 0)
                {
                    moveControlState = 1;

                    // Traces the same figure-eight as MOVE type C, looping every 4 s. oldPosition
                    // is seeded here so the first facing check below compares against the start.
                    Vector3[] points = new Vector3[] {
                            transform.position + new Vector3(2.5f,2.5f,0),
                            transform.position + new Vector3(5.0f,0,0),
                            transform.position + new Vector3(2.5f,-2.5f,0),
                            transform.position,
                            transform.position + new Vector3(-2.5f,2.5f,0),
                            transform.position + new Vector3(-5.0f,0,0),
                            transform.position + new Vector3(-2.5f,-2.5f,0),
                            transform.position,
                        };
                    oldTween = transform.DOPath(points, 4.0f, PathType.CatmullRom, PathMode.Full3D).SetEase(Ease.Linear).SetLoops(-1);

                    oldPosition = transform.position;
                }
                else
                {
                    // From step 1 on, each frame sets the facing from the x change: moving left
                    // gives 1, anything else gives -1.
                    if (transform.position.x - oldPosition.x < 0)
                    {
                        faceDirc = 1;
                    }
                    else
                    {
                        faceDirc = -1;
                    }
                    oldPosition = transform.position;
                }
                break;
        }
    }

    //クリック時呼ばれる.
    private void OnMouseOver()
    {
        // Unity calls this every frame while the pointer is over the collider, and Update also
        // calls it in debug auto play. A customer that is already leaving cannot be tapped again.
        if(moveState == customerManager.MOVE_STATE.GO_OUT)
        {
            return;
        }

        // Taps are ignored while the menu reports that it is open.
        if (UniqueObject<menuStatusManager>.instance.isOpen())
        {
            return;
        }

        //debugオートプレイ時.
        if (Debug.isDebugBuild && UniqueObject<debugManager>.instance.isAutoPlay)
        {
            // In auto play no button press is needed. The order matches the real path below: the
            // manager's count is reduced, the BoxCollider2D is removed so the object stops
            // receiving mouse events, and then Tap runs.
            UniqueObject<customerManager>.instance.SubEntryCount(gameObject);
            Destroy(GetComponent<BoxCollider2D>());

            Tap();
            return;
        }

        //スマート対策.
        if (Input.GetMouseButton(0) || 
            Input.GetMouseButtonDown(0))
        {
            // Either holding the left button or pressing it this frame counts, so a press that was
            // already down when the pointer reached the collider still taps.
            UniqueObject<customerManager>.instance.SubEntryCount(gameObject);
            Destroy(GetComponent<BoxCollider2D>());

            Tap();
        }
    }

    /// <summary>
    ///スケール戻し.
    /// </summary>
    /// <param name="posY">YPos</param>
    private void UpdateScale(float posY){

        //自分のZ(実際はY)座標(-70~-240)
        const float lineOrder = 170.0f;
        // rate = 1 - (posY + 240) / 170 * 0.8, clamped to 0..1. At y -240 rate is 1, giving scale
        // 2 and sorting order 45. At y -70 rate is 0.2, giving scale 1.2 and order 13. From y
        // -27.5 upward rate stays 0, giving scale 1 and order 5.
        float nowMaxPos = Mathf.Abs(lineOrder);

        //進行割合.
        float rate = 1.0f - (posY + Mathf.Abs(moveMinY)) / nowMaxPos * 0.8f;
        rate = Mathf.Clamp(rate, 0.0f, 1.0f);

        // faceDirc only changes the sign of x, so the sprite mirrors without changing size. Lower
        // customers are drawn larger and in front.
        transform.localScale = new Vector3((1.0f + rate * 1.0f) * faceDirc, 1.0f + rate * 1.0f, 1.0f);
        // The int cast truncates, so rate 0.51 gives 5 + 20.4, stored as 25.
        spriteRenderer.sortingOrder = (int)(5.0f + (rate * orderMax));
    }

    /// <summary>
    /// Destroys the whole game object, which ends every routine and callback of this customer at
    /// once.
    /// </summary>
    public void AnimGoOutEnd()
    {
        //OutAnim終了.
        Destroy(this.gameObject);
    }

    public int GetID()
    {
        return id;
    }

	/// <summary>
	/// Returns the group chosen by Init or SetRandomPositionAndBG.
	/// </summary>
	public BGManager.BG GetBG()
	{
		return bg;
	}

	/// <summary>
	/// Checks the KARERU state, not the isKare flag. A kare customer that has been tapped is in
	/// GO_OUT and returns false, and SetKare on a leaving customer does not make this true.
	/// </summary>
	public bool IsKare()
    {
        if (moveState == customerManager.MOVE_STATE.KARERU)
        {
            return true;
        }

        return false;
    }
}
