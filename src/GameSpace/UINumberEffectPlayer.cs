/*
 * Shows a short HP number string as a row of pooled UI sprites that pop in scale, then fade and
 * drift upward before going back to the pool. The constructor takes a "UI_HPNumber" object from
 * GamePool, puts it under the HP panel, caches its digit sprites and registers the player in the
 * static playerList, which free and RemoveAll keep in step. play maps each allowed character to a
 * sprite, centres the row, turns the start and end world points into clamped UI positions and
 * starts a chain of BatchManager tasks: scaleTween, then scaleTweenComplete, then alphaComplete,
 * which frees the player. A separate task frees it after 4, and free cancels any of these tasks
 * still pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace GameSpace
{
    /// <summary>
    /// 数字播放器，用于播放HP
    /// </summary>
    public class UINumberEffectPlayer : EventDispatcher
    {
        /// <summary>
        /// Number of digit slots: children T0 to T5 are looked up for it, and longer strings are
        /// cut to this length.
        /// </summary>
        private int _maxCount = 6;
        public static List<UINumberEffectPlayer> playerList = new List<UINumberEffectPlayer>();

        public static UIPanel hpNumberPanel = null;
        
        private bool _isFree = false;

        private GameObject _go;
        private UIPanel _panel;

        private Transform _followTransform;//跟随的敌人transform

        private UnityEngine.Vector3 _startPos = UnityEngine.Vector3.zero;
        private UnityEngine.Vector3 _endPos = UnityEngine.Vector3.zero;

        // 现在使用的纯数字
        UISprite[] _spriteList;

        private bool _mustFront = false;
        private float _height = 2;
        private float _localScale = 1f;
        private float _itemWidth;
        private float _itemHeight;

        private float _borderWidth = 30;
        
        // 可以用的字符
        private string _canSetText = "-0123456789一二三DB";
        public UINumberEffectPlayer()
        {
            _go = GamePool.instance.createGameObject("UI_HPNumber");
            if (_go == null)
            {
                Debug.Log("UI_HPNumber is null");
                return;
            }
            _panel = _go.GetComponent<UIPanel>();
            if (_panel == null)
            {
                Debug.Log("UIPanel is null");
                return;
            }
            GameObjectUtil.show(_go);
            _panel.alpha = 1;

            #region 缩小界面复制过来
            // Reparenting can change the local scale, so the prefab's own scale is saved and
            // restored, and the local rotation is reset to identity.
            Vector3 scale = _go.transform.localScale;
            _go.transform.parent = GetHpNumberPanel().transform;
            _go.transform.localScale = scale;
            _go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            #endregion
            
            GameObject go = null;
            UISprite sprite = null;
            _spriteList = new UISprite[_maxCount];
            // A missing child, or a child without a UISprite, leaves a null slot that play skips.
            for (int i = 0; i < _maxCount; i++) 
            {
                go = GameObjectUtil.findChild(_go, "T" + i);
                if (go == null)
                {
                    continue;
                }
                sprite = go.GetComponent<UISprite>();
                if (sprite == null)
                {
                    continue;
                }

                _spriteList[i] = sprite;
            }

            playerList.Add(this);

            // Fallback that frees the player after 4 even if play is never called.
            BatchManager.instance.addTask(null, timerHandler,4);
        }
        void timerHandler(Events evt)
        {
            free();
        }

        /// <summary>
        /// 播放字符
        /// </summary>
        /// <param name="str"></param>
        public void play(string str, Vector3 srcPos, float height, Transform followTransform, bool mustFront, float scaleSprite = 1)
        {
            str = StringUtil.chgSpace(str);
            
            if (str == string.Empty)
            {
                free();
                return;
            }
            _startPos.x = srcPos.x;
            _startPos.y = srcPos.y;
            _startPos.z = srcPos.z;
            _endPos.x = srcPos.x;
            _endPos.y = srcPos.y + height;
            _endPos.z = srcPos.z;
            _panel.enabled = true;
           _panel.alpha = 1f;
            _mustFront = mustFront;
            if (str.Length > _spriteList.Length)
            {
                str = str.Substring(0, _spriteList.Length);
            }
            _followTransform = followTransform;
            _height = height;

            // 初始化所有的数字
            UISprite sprite;
            string strNum;
            int index;
            // Every slot is hidden first so digits from an earlier, longer number do not linger.
            for (int i = 0; i < _spriteList.Length; i++)
            {
                sprite = _spriteList[i];
                if (sprite == null)
                {
                    continue;
                }
                sprite.transform.gameObject.SetActive(false);
                
            }
            
            index = 0;
            if (_spriteList.Length <= str.Length)
            {
                // 如果汉子的数量＞=最大的数字数量
                index = 0;
            }
            else
            {
                // Centres the row by integer division, e.g. "-123" has length 4, so (6 - 4) / 2 =
                // 1 and it fills T1 to T4; length 3 also gives 1, filling T1 to T3, one slot left
                // of centre.
                index = (_spriteList.Length - str.Length) / 2;     
            }
            // 初始所有的数字
            for (int i = 0; i < str.Length; i++)
            {
                // Characters outside _canSetText are skipped without advancing index, so the row
                // shifts left while the centring still counts the full length.
                strNum = str.Substring(i, 1);

                // 如果这个数字不可以使用
                if (_canSetText.IndexOf(strNum) < 0)
                {
                    Debug.Log("no uieffect text :" + strNum);
                    continue;
                }

                if (index >= _spriteList.Length)
                {
                    Debug.Log("index > _spriteList.Count, count:" + _spriteList.Length + " index:" + index);
                    continue;
                }

                sprite = _spriteList[index];
                if (sprite == null)
                {
                    continue;
                }
                sprite.transform.gameObject.SetActive(true);
                // The sprite name is the character itself, so the atlas must hold a sprite named
                // after each allowed character.
                sprite.spriteName = strNum;
                sprite.MakePixelPerfect();

                // The factor is applied after MakePixelPerfect, to whatever scale that call
                // leaves.
                sprite.transform.localScale = sprite.transform.localScale*scaleSprite;
                index++;
            }

            // 最后重新自排列
            if (_followTransform != null)
            {
                // A follow transform replaces the start point, but the end point was already taken
                // from srcPos plus height, so the number still rises toward that fixed spot.
                _startPos = _followTransform.position;
            }

            // 动态位置
            setChatItemPosition(_go, GameUtil.WorldToUIPosition(_startPos));
            
            // 静态位置
            _startPos = _go.transform.localPosition;
            // The GameObject itself is used to compute each clamped UI position: placed at the
            // start, its local position is read back as _startPos, then placed at the end for
            // _endPos, and finally moved back to the start for the tween.
            setChatItemPosition(_go, GameUtil.WorldToUIPosition(_endPos));
            _endPos = _go.transform.localPosition;

            _go.transform.localPosition = _startPos;
            scaleTween();
        }

        /// <summary>
        /// Pops the number: it grows to 1.6 times over 0.15, shrinks back over the next 0.15, and
        /// at 0.35 in total the fade-and-drift step begins, 0.05 after both tweens end.
        /// </summary>
        void scaleTween()
        {
            float time = 0.15f;
            Vector3 orgScale = _go.transform.localScale;
            iTween.ScaleTo(_go,iTween.Hash("scale",orgScale * 1.6f,"easetype",iTween.EaseType.easeInQuad,"time",time,"delay",0f));
            iTween.ScaleTo(_go,iTween.Hash("scale",orgScale,"easetype",iTween.EaseType.easeInQuad,"time",time,"delay",time));
           BatchManager.instance.addTask(null,scaleTweenComplete,time * 2 + 0.05f);
        }

        /// <summary>
        /// Fades to alpha 0.2 while moving to the clamped end position over 0.3; the player is
        /// freed 0.35 later, about 0.7 after play in all.
        /// </summary>
        void scaleTweenComplete(Events evt)
        {
            float time = 0.3f;
            TweenAlpha.Begin(_go,time,0.2f);

            TweenPosition.Begin(_go,time,_endPos);
            BatchManager.instance.addTask(null,alphaComplete,time + 0.05f);
        }
        void alphaComplete(Events evt)
        {
            free();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void free()
        {
            _isFree = true;
            iTween.Stop(_go);
			// Leaving playerList here is what lets the loop in RemoveAll advance.
			playerList.Remove(this);
            
            _followTransform = null;
            if (_spriteList != null)
            {
                // Replacing the array with empty slots drops the references to the pooled object's
                // sprites.
                _spriteList = new UISprite[_maxCount];
            } 

            GamePool.instance.gcGameObject(_go);

            // Cancels whichever of the three scheduled steps has not run yet, so they do not call
            // free again.
            BatchManager.instance.removeTask(timerHandler);
            BatchManager.instance.removeTask(scaleTweenComplete);
            BatchManager.instance.removeTask(alphaComplete);
        }
      
        /// <summary> 
        /// 移除所有的自动播放器
        /// </summary>
        public static void RemoveAll()
        {
            Debug.Log("UINumberEffectPlayer remove all");

            // Each free removes the player at index 0, so the next player moves to the front until
            // the list is empty.
            while (playerList.Count > 0)
            {
                UINumberEffectPlayer player = playerList[0];
                if (player != null)
                {
                    player.free();
                }
            }
        }

        /// <summary>
        /// After play this is the start position in the parent's local UI space, not the world
        /// point passed in.
        /// </summary>
        public UnityEngine.Vector3 position
        {
            get { return _startPos; }
        }
        /// <summary>
        /// 排列座位自己的交谈内容
        /// </summary>
        private void setChatItemPosition(GameObject go,UnityEngine.Vector3 uiPos)
        {
            if (go == null)
            {
                return;
            }

            // Keeps the number on screen: x stays between 0 and normalScreenW minus the item
            // width, and y, which runs negative downwards, stays between -(normalScreenH - 30) and
            // -(item height + 30) with the 30-unit border.
            if (uiPos.x + _itemWidth > GameConstants.normalScreenW)
            {
                uiPos.x = GameConstants.normalScreenW - _itemWidth;
            }
            if (uiPos.x < 0)
            {
                uiPos.x = 0;
            }

            if (uiPos.y + _itemHeight > -_borderWidth)
            {
                uiPos.y = -(_itemHeight + _borderWidth);
            }

            if (uiPos.y < -(GameConstants.normalScreenH - _borderWidth))
            {
                uiPos.y = -(GameConstants.normalScreenH - _borderWidth);
            }
            go.transform.localPosition = uiPos;
        }


        /// <summary>
        /// 如果是2D下，要缩放的panel
        /// </summary>
        /// <returns></returns>
        public static UIPanel GetHpNumberPanel()
        {
            // Returns GameData.HpPanel, the parent each number object is moved under.
            return GameData.HpPanel;
        }
    }
}
