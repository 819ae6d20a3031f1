/*
 * Displays one cell of the puzzle board and handles taps on it. Init shows the cell's word, its
 * filled-in answer or nothing, depending on WordData.state, and picks a background layer. The cell
 * keeps the caller's WordData object and edits it when an answer is cancelled. In play, a tap on
 * an open cell asks GameEvents.uiEvent to focus it, or, if the cell already holds a word, to
 * return that word to its answer tile. Answer checking, the error shake and staggered success
 * scaling are there for the board to call, and in the editor scene a tap only focuses the cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Config;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class CellUnit : LivingObj 
    {
        Image _focusImg;    // 焦点
        Image _bgImg0;
        Image _bgImg1;
        Image _bgImg2;
        Text _wordText;
        /// <summary>
        /// The text colour captured in Awake, restored by reset and cancelAnswer after red error
        /// colouring or white success colouring.
        /// </summary>
        Color _originTxtColor;

        WordData _data = null;

        protected T RegistCompent<T>(string path) where T : UnityEngine.Component
        {
            T component = null;
            if (transform != null)
            {
                Transform trans = transform.Find (path);
                if (trans == null)
                {
                    Debug.LogWarning (path); 
                    return component;
                }

                component = trans.GetComponent<T>();
            }
            return component;
        }

        protected Button RegistBtnAndClick(string path,Action<string> onClick)
        {
            Button component = null;
            if (transform!=null)
            {
                Transform trans=transform.Find (path);
                if (trans == null)
                {
                    Debug.LogWarning (path);
                    return component;
                }

                component =  trans.GetComponent<Button>();

                if (component == null)
                {
                    return component;
                }
                component.onClick.AddListener(()=>{
                    SoundMgr.Inst.PlaySound("button");
                    onClick(trans.name);
                });
            }
            return component;
        }

        void Awake()
        {
            _focusImg = RegistCompent<Image> ("focusImg");
            _bgImg0 = RegistCompent<Image> ("bgImg0");
            _bgImg1 = RegistCompent<Image> ("bgImg1");
            _bgImg2 = RegistCompent<Image> ("bgImg2");
            _wordText = RegistCompent<Text> ("wordTxt");
            _originTxtColor = _wordText.color;

            // Focus starts hidden. Only bgImg1 carries the click handler, so the cell reacts to
            // taps only while bgImg1 is active.
            _focusImg.gameObject.SetActive(false);

            RegistBtnAndClick ("bgImg1", onClickBgImg);
        }

        void OnDestroy ()
        {
        }

        /** 重置 */
        public void reset()
        {
            _data = null;
            _wordText.text = string.Empty;
            _wordText.color = _originTxtColor;
            _focusImg.gameObject.SetActive (false);
            _bgImg0.gameObject.SetActive (false);
            _bgImg1.gameObject.SetActive (true);
            _bgImg2.gameObject.SetActive (false);

            // The scene decides the reset look. In the editor the cell stays active and shows
            // bgImg1; elsewhere it shows bgImg0 and the whole object is deactivated until reused.
            string acitveScene = SceneMgr.Inst.CurAcitveSceneName;
            if ("editorScene" == acitveScene )
            {
                _bgImg0.gameObject.SetActive (false);
                _bgImg1.gameObject.SetActive (true);

            }
            else
            {
                _bgImg0.gameObject.SetActive (true);
                _bgImg1.gameObject.SetActive (false);
                this.gameObject.SetActive (false);
            }
        }

        /** 设置空白格子 */
        public void setBlank()
        {
            _wordText.text = string.Empty;
            _bgImg0.gameObject.SetActive (false);
            _bgImg1.gameObject.SetActive (true);
            _bgImg2.gameObject.SetActive (false);
        }

        public void setEmptyText()
        {
            _wordText.text = string.Empty;
        }

        /** 设置点击区域 */
        public void setWordZoneState(bool flag)
        {
            _wordText.text = string.Empty;
            _bgImg2.gameObject.SetActive (true);
            _focusImg.gameObject.SetActive (true);
        }

        /** 初始化相应单元格 */
        public void Init(WordData wordData)
        {

            _wordText.text = wordData.word;

            // bgImg0 marks fixed NORMAL cells and bgImg1 every other state. A BLANK cell shows no
            // text over bgImg1. A non-blank cell whose fillWord is "X" shows "X" rather than its
            // word. A NORMAL cell with an empty fillWord shows its word over bgImg0.
            bool bgFlag = !(wordData.state == GameWordCellState.NORMAL);

            bool txtFlag = wordData.state == GameWordCellState.BLANK;

            if (txtFlag)
            {
                _wordText.text = string.Empty;
            }
            else
            {
                if (wordData.fillWord != null && wordData.fillWord != string.Empty)
                {
                    _wordText.text = wordData.fillWord;
                }
            }
            _bgImg0.gameObject.SetActive (!bgFlag);
            _bgImg1.gameObject.SetActive (bgFlag);

            // The reference is kept, so the state and fillWord changes made in cancelAnswer are
            // seen by whoever owns this WordData.
            _data = wordData;

        }

        /** 获取数据 */
        public WordData getData()
        {   
            return _data;
        }

        public int getState()
        {
            // Returns DEF when no data is set, for example after reset.
            return (_data != null) ? _data.state : GameWordCellState.DEF;   
        }

        /** 设置焦点 */
        public void setFocus(bool focus)
        {
            _focusImg.gameObject.SetActive (focus);
            if (focus)
            {
                // When focus lands during the SHOW_WORD_ZONE guide step while the guide page is
                // showing, the guide pauses and guide_step2 is logged.
                if (Global.gPlayerData.getIsGuide () && PageMgr.isPageVisible<UIGuide> () && Global.gPlayerData.getIsGuideSetp (GuideStep.SHOW_WORD_ZONE))
                {
                    GuideMgr.Inst.pauseGuide ();
                    ThirdPartEventTool.TD_NormalEvent (ThirdPartEventType.guide_step2);


                }
            }
        }

        /** 设置回答 */
        public bool setAnswer(string word)
        {
            // Fills only an empty cell and returns false otherwise. Only the display changes here;
            // _data is left as it is.
            if (_wordText.text != string.Empty)
            {
                return false;
            }
            _wordText.text = word;

            return true;
        }

        /** 取消回答 */
        public void cancelAnswer(Action cb = null,bool showAction = true)
        {
            //评视 更改答案至 高亮
            GameEvents.uiEvent.setWordCellFocus.Invoke (this);
            // Focus moves to this cell first, and the event then restores the matching answer tile
            // and reports back. Only on success does the cell return to BLANK with an empty fill,
            // empty text and its original colour, after which cb runs.
            GameEvents.uiEvent.restoreAnswerCellWithCell (this, (result) =>
                {
                    if (result)
                    {
					_data.state = GameWordCellState.BLANK;
                    _data.fillWord = string.Empty;
                    _wordText.text = string.Empty;
                    _wordText.color = _originTxtColor;

                    if (cb != null)
                    {
                        cb ();
                    }
                    }
                }, showAction);
        }

        /** 检查答案 */
        public bool checkAnswer()
        {
            // No data, or an EMPTY state, always counts as correct. Otherwise the shown text must
            // equal the word: a cell for "A" with empty text fails.
            if (_data == null || _data.state == GameWordCellState.EMPTY)
            {
                return true;
            }
            return _wordText.text == _data.word;
        }

        public Text getText()
        {
            return _wordText;
        }

        /** 设置错误色 */
        public void setErrorState()
        {
            // Only EMPTY and FILLED cells turn red; every other state keeps its colour.
            if (_data.state == GameWordCellState.EMPTY || _data.state == GameWordCellState.FILLED)
            {
                _wordText.color = Color.red;
            }

        }

        /** 错误动画 */
        public void errorAnimation()
        {
            setErrorState ();

            playMoveAction ();

        }

        /** 设置成功状态 */
        public void setSuccessState()
        {
            _bgImg0.gameObject.SetActive (false);
            _bgImg1.gameObject.SetActive (false);
            _bgImg2.gameObject.SetActive (true);
            _wordText.color = Color.white;
        }

        IEnumerator _successAnimation(float time,Action callback = null)
        {
            yield return new WaitForSeconds (time);

            playScaleAction (callback);
        }

        /** 成功动画 */
        public void successAnimation(int index_, Action callback = null)
        {
            setSuccessState ();
            // The delay grows with index so cells pop one after another. With an interval of 0.1s,
            // index 3 starts scaling after 0.3s. The coroutine runs only while the object is
            // active.
            float delayTime = GameDefine.UnitAnimateInterval * index_;

            StartCoroutine (_successAnimation (delayTime,callback));

            return;


        }

        // 缩放动作
        public void playScaleAction(Action callback = null)
        {
            // Tweens a local vector and copies it into localScale on each update. It goes from
            // zero to 1.2 over one interval, then back to one over another, then calls back. The
            // cell snaps to zero scale when the tween starts.
            float scaleTime = GameDefine.UnitAnimateInterval;
            Vector3 scale = Vector3.zero;
            DOTween.To (
                getter: () => scale,
                setter: x => scale = x,
                endValue: new Vector3 (1.2f, 1.2f, 1.0f),
                duration: scaleTime)
                .OnUpdate (() => gameObject.transform.localScale = scale)
                .OnComplete (() => {
                    DOTween.To ( 
                        getter: () => scale,
                        setter: x => scale = x,
                        endValue: Vector3.one,
                        duration: scaleTime)
                        .OnUpdate (() => gameObject.transform.localScale = scale)
                        .OnComplete (() => {
                            if (callback != null)
                            {
                                callback ();
                            }
                        });
                });
        }

        /** 位置偏移动作 */
        public void playMoveAction()
        {
            // Shakes in three 0.05s steps: 5 units right of the start, 5 units left, then back to
            // the saved position, 0.15s in all. The first two steps also set z to 1.
            float time = 0.05f;
            Vector3 _oldPos = transform.localPosition;
            Vector3 pos = _oldPos;

            DOTween.To (
                getter: () => pos,
                setter: x => pos = x,
                endValue: new Vector3 (_oldPos.x + 5.0f, _oldPos.y, 1.0f),
                duration: time)
                .OnUpdate (() => transform.localPosition = pos)
                .OnComplete (() => {
                    DOTween.To ( 
                        getter: () => pos,
                        setter: x => pos = x,
                        endValue: new Vector3 (_oldPos.x - 5.0f, _oldPos.y, 1.0f),
                        duration: time)
                        .OnUpdate (() => transform.localPosition = pos)
                        .OnComplete (() => {
                            DOTween.To ( 
                                getter: () => pos,
                                setter: x => pos = x,
                                endValue: _oldPos,
                                duration: time)
                                .OnUpdate (() => transform.localPosition = pos)
                                .OnComplete (() => {

                                });

                        });
                });

        }

        /** 点击 */
        void onClickBgImg(string btnName)
        {
            string acitveScene = SceneMgr.Inst.CurAcitveSceneName;
            //编辑界面拷贝处理
            if ("editorScene" == acitveScene )
            {
                GameEvents.uiEvent.setWordCellFocus (this);
            }
            else
            {    

                // Cells with no data, and NORMAL or PASS cells, ignore taps.
                if (_data == null || _data.state == GameWordCellState.NORMAL || _data.state == GameWordCellState.PASS)
                    return;


                // An empty cell requests focus, and a filled cell gives its word back through
                // cancelAnswer. Either way a light vibration follows.
                if (_wordText.text == string.Empty)
                {
                    GameEvents.uiEvent.setWordCellFocus (this);
                }
                else
                {
                    cancelAnswer (null, true);
                }
                ShakePhone.ShakeLight ();
            }
        }
    }
}
