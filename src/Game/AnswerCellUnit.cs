/*
 * Drives one answer tile, a word button the player taps to place its word into the focused board
 * cell. Awake binds the background image, the text under it and a click listener, and Init loads a
 * private copy of a WordData. A tap goes through GameEvents.uiEvent, which reports whether the
 * word was accepted. On acceptance the tile hides its background, records the word as filled,
 * checks for a stage clear and moves focus on, opening the level-clear page once focus handling
 * finishes. Whether the background is active serves as the "used" flag that checkRestore and
 * equalWithWord read.
 */
using System;
using Config;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class AnswerCellUnit : LivingObj
    {
        Image _bgImg;
        Text _wordText;

        WordData _data = null;

        /// <summary>
        /// Looks up a child by relative path and returns its component of type T. Returns null
        /// after logging the path when the child is missing, and null when the child lacks that
        /// component.
        /// </summary>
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

        /// <summary>
        /// Adds a listener to the child's Button that plays the button sound and then passes the
        /// child's own name to onClick. Returns null when the child or its Button is missing. Each
        /// call adds one more listener, so it belongs in Awake only.
        /// </summary>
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
                    SoundMgr.Inst.PlaySound ("button");
                    onClick(trans.name);
                });
            }
            return component;
        }

        void Awake()
        {
            _bgImg = RegistCompent<Image> ("bgImg");
            // The text sits under bgImg, so hiding bgImg in setVisible hides the word too.
            _wordText = RegistCompent<Text> ("bgImg/wordTxt");

            RegistBtnAndClick ("bgImg", onClickBgImg);

        }

        void OnDestroy ()
        {
        }


        /** 重置 */
        public void reset()
        {
            _data = null;
            gameObject.SetActive (false);
        }

        /** 初始化相应单元格 */
        public void Init(WordData wordData)
        {
            // The fields are copied into a new WordData, so later writes to _data.fillWord never
            // reach the caller's object.
            WordData tData = new WordData ();
            tData.x = wordData.x;
            tData.y = wordData.y;
            tData.state = wordData.state;
            tData.word = wordData.word;
            tData.fillWord = wordData.fillWord;

            _wordText.text = tData.word;

            _data = tData;
        }

        /** 获取数据 */
        public WordData getData()
        {   
            return _data;
        }

        public Text getText()
        {
            return _wordText;
        }

        /** 设置可见性 */
        public void setVisible(bool visible)
        {
            _bgImg.gameObject.SetActive (visible);

        }

        /** 检查重置 */
        public bool checkRestore(string word)
        {
            bool result = false;
            // Matches only a used tile, one whose background is hidden and that shows this word.
            // That tile is shown again and its fill cleared, so a word taken back from the board
            // reappears here.
            if (_wordText.text == word && _wordText.text == word && !_bgImg.gameObject.activeSelf)
            {
                setVisible (true);
                _data.fillWord = string.Empty;
                result = true;
            }
            return result;
        }

        public bool equalWithWord(string word)
        {
            bool result = false;
            // True exactly when the text equals word and the background is hidden, meaning this
            // word's tile is currently used.
            if (_wordText.text == word && (_wordText.text != word || !_bgImg.gameObject.activeSelf))
            {
                result = true;
            }
            return result;
        }

        /** 设置回答 */
        public void doClickFunc_bak()
        {
            // Acceptance is returned directly here, and guide handling runs before focus moves on.
            bool result = GameEvents.uiEvent.setCurWordCellAnswer (_data);
            if (result)
            {
                setVisible (false);
                _data.fillWord = _data.word;

                bool isClear=GameEvents.uiEvent.checkStageIsClear ();    //答案检查

                // 引导检查
                if(!isClear && Global.gPlayerData.getIsGuide () && PageMgr.isPageVisible<UIGuide> ())
                {
                    if ((Global.gPlayerData.getIsGuideSetp (GuideStep.CLICK_WORD_BTN) || Global.gPlayerData.getIsGuideSetp (GuideStep.CLICK_WORD_BTN1))) // 答对第一个字
                    {
                        GuideMgr.Inst.nextGuide (true, true, null);
                    }
                    ThirdPartEventTool.TD_NormalEvent (ThirdPartEventType.guide_step1);

                }
                GameEvents.uiEvent.autoSetNextFocusCell (_data, () => {
                    if(isClear)
                    {
                        PageMgr.ShowPage<UILevelClear> ();
                    }
                });
            }
        }

        public void doClickFunc()
        {
            // The event decides whether the focused cell takes this tile's word and reports the
            // outcome through the callback.
            GameEvents.uiEvent.setCurWordCellAnswerWithCell(this, (result) =>
                {
                    if (result)
                    {
                        setVisible (false);
                        _data.fillWord = _data.word;
                        // isClear is read before focus moves and is captured by the callback
                        // below, so the clear page opens only after autoSetNextFocusCell calls
                        // back.
                        bool isClear=GameEvents.uiEvent.checkStageIsClear ();    //答案检查


                        GameEvents.uiEvent.autoSetNextFocusCell (_data, () => {
                            if(isClear)
                            {
                                PageMgr.ShowPage<UILevelClear> ();
                            }
                        });

                        // 引导检查
                       if(!isClear && Global.gPlayerData.getIsGuide () && PageMgr.isPageVisible<UIGuide> ())
                        {
                            // During either first word-click guide step, closes the guide page if
                            // it is shown, logs guide_step1 or guide_step2 to match the step, then
                            // advances the guide.
                            if ((Global.gPlayerData.getIsGuideSetp (GuideStep.CLICK_WORD_BTN) || Global.gPlayerData.getIsGuideSetp (GuideStep.CLICK_WORD_BTN1))) // 答对第一个字
                            {
                                if(UIGuide.isOnShow)
                                    PageMgr.ClosePage<UIGuide> ();
                                
                                ThirdPartEventType eventType = Global.gPlayerData.getIsGuideSetp (GuideStep.CLICK_WORD_BTN) ? ThirdPartEventType.guide_step1 : ThirdPartEventType.guide_step2;
                                ThirdPartEventTool.TD_NormalEvent (eventType);
                                GuideMgr.Inst.nextGuide (true, true, null);
                            }

                        }
                    }
                }
            );
        }

        void onClickBgImg(string btnName)
        {
            // Plays on top of the button sound already played by the listener from
            // RegistBtnAndClick.
            SoundMgr.Inst.PlaySound ("fitin");
            ShakePhone.ShakeLight ();
            doClickFunc ();
        }


    }
}
