/*
 * Shows floating text as a pooled 3D UI label that rises and fades, then goes back to the pool.
 * The constructor takes a "UI_TextEffect" object from GamePool, finds its "Message" UILabel,
 * parents it under GameData.ui3DAnchorGO, registers the player in the static playerList and
 * schedules a fallback free after 4. play sets the text and world position, optionally moving it
 * in front of the other registered texts, starts a 0.6 rise and fade that ends in free, and, when
 * GameData.is25D is false, billboards the label toward the camera each frame through ENTER_FRAME.
 */
using UnityEngine;
using System.Collections.Generic;


namespace GameSpace
{
    /// <summary>
    /// 自动计算坐标点
    /// </summary>
    public class UITextEffectPlayer : EventDispatcher
    {
        /// <summary>
        /// Every live player, read by getFrontPosition to place new texts in front of earlier ones;
        /// free removes entries.
        /// </summary>
        public static List<UITextEffectPlayer> playerList = new List<UITextEffectPlayer>();

      

        private bool _isFree = false;

        private GameObject _go;
        private UIPanel _panel;

        private Transform _followTransform;//跟随的敌人transform

        private UnityEngine.Vector3 _srcPos = UnityEngine.Vector3.zero;

        private UILabel _textMesh;


        private bool _mustFront = false;
        private float _height = 2;

        public UITextEffectPlayer()
        {
            _go = GamePool.instance.createGameObject("UI_TextEffect");

            if (_go == null)
            {
                Debug.Log("UI_TextEffect is null");
                return;
            }
            _go.isStatic = true;

            GameObject msgGo = GameObjectUtil.getChildByName(_go, "Message");
           

            if (msgGo == null)
            {
                Debug.Log("msgGo is null");
                return;
            }

            _panel = _go.GetComponent<UIPanel>();

          
            _textMesh = msgGo.GetComponent<UILabel>();
            if (_textMesh == null)
            {
                Debug.Log("_textMesh is null");
                return;
            }

            GameObjectUtil.show(_go);
            _go.transform.parent = GameData.ui3DAnchorGO.transform;
            _go.transform.localPosition = Vector3.zero;
            // A zero-length alpha tween sets full opacity at once, so the label starts opaque even
            // if the pooled object was last left faded.
            TweenAlpha.Begin(_go, 0, 1);
            playerList.Add(this);
            BatchManager.instance.addTask(null, timerHandler, 4);
        }

        void timerHandler(Events evt)
        {
            free();
        }

        /// <summary>
        /// 播放字符
        /// </summary>
        /// <param name="str"></param>
        public void play(string str, Vector3 srcPos, float height, Transform followTransform, bool mustFront)
        {
            str = StringUtil.chgSpace(str);

            if (str == string.Empty)
            {
                free();
                return;
            }

            if (_go == null || _textMesh == null)
            {
                Debug.Log("_go or _textMesh is null, _go:" + _go + " _textMesh:" + _textMesh);
                return;
            }

            _srcPos.x = srcPos.x;
            _srcPos.y = srcPos.y;
            _srcPos.z = srcPos.z;
            _mustFront = mustFront;
            // In front mode the start point becomes a spot placed ahead of the registered text
            // nearest the camera; a follow transform set below still overrides it.
            if (_mustFront)
            {
                _srcPos = getFrontPosition(srcPos);
            }
           
            _followTransform = followTransform;
            _height = height;
            if (_textMesh != null)
            {
                _textMesh.text = str;
            }
            // The follow transform's position is read once here, as the starting world point.
            if (_followTransform != null)
            {
                _srcPos = _followTransform.position;
                _go.transform.position = _srcPos;
            }
            else
            {
                _go.transform.position = _srcPos;
            }
            scaleTween();
            if (!GameData.is25D)
            {
                addEventListener(Events.ENTER_FRAME, update); 
            }
        }

        /// <summary>
        /// Starts from destPos and looks through playerList, this player included, for a start
        /// position nearer the camera on the X-Z plane; it then steps from the nearest one toward
        /// the camera by the vector GameUtil.getDirDistancePos returns for distance 0.5, so the new
        /// text lands in front of the closest existing one.
        /// </summary>
        Vector3 getFrontPosition(Vector3 destPos)
        {
            Vector3 backPos;
            Vector3 frontPos;

            Vector3 camPos = GameData.camera.transform.position;
            backPos = destPos;
            UITextEffectPlayer effectPlayer;
            float minDistance = getDistance(destPos, camPos);
            float distance;
            frontPos = backPos;
            if (playerList == null || playerList.Count == 0)
            {
                return frontPos;
            }
            for (int i = 0; i < playerList.Count; i++)
            {

                effectPlayer = playerList[i];
                if (effectPlayer == null)
                {
                    continue;
                }
                distance = getDistance(effectPlayer.position, camPos);
                // Strict less-than keeps destPos on a tie, which is the case for this player's own
                // entry, since its position was just set to the same point.
                if (distance < minDistance)
                {
                    backPos = effectPlayer.position;
                    minDistance = distance;
                }

            }

            // 向量
            Vector3 dir = camPos - backPos;

            // 需要偏移的位置
            Vector3 hitvec = GameUtil.getDirDistancePos(dir, 0.5f);

            frontPos = backPos + hitvec;


            return frontPos;

        }

        /// <summary>
        /// Squared distance on the X-Z plane, ignoring height, e.g. (3,5,4) against (0,0,0) gives 9
        /// + 16 = 25; squaring is enough because the value is only compared.
        /// </summary>
        float getDistance(Vector3 src, Vector3 dest)
        {
            float disx = src.x - dest.x;
            float disz = src.z - dest.z;
            return disx * disx + disz * disz;
        }

        void scaleTween()
        {
            // There is no scale pop here: the rise-and-fade step runs at once.
            scaleTweenComplete(null);
        }

        void scaleTweenComplete(Events evt)
        {
            // Moves up by the height given to play while fading to alpha 0.2, both over 0.6, and
            // frees the player once that 0.6 has passed.
            float time = 0.6f;

            Vector3 vec3 = _go.transform.position;
            vec3.y += _height;
            TweenAlpha.Begin(_go, time, 0.2f);
            iTween.MoveTo(_go, vec3, time);
            BatchManager.instance.addTask(null, alphaComplete, time);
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
            playerList.Remove(this);
         

            _followTransform = null;

            GamePool.instance.gcGameObject(_go);
            // Through EventDispatcher this also takes the per-frame billboard listener off
            // Tick.instance.
            removeEventListener(Events.ENTER_FRAME, update);

            BatchManager.instance.removeTask(timerHandler);
        }

        public UnityEngine.Vector3 position
        {
            get { return _srcPos; }
        }

        private void update(Events evt)
        {
            // A call still queued after free removes the listener instead of touching the returned
            // object.
            if (_isFree)
            {
                removeEventListener(Events.ENTER_FRAME, update);
                return;
            }

            if (_go == null || GameData.camera == null)
                return;

            if (_panel != null && !_panel.enabled)
                return; 
                
            Billboard.updateXYZ(_go.transform, GameData.camera.transform);
        }
    }
}
