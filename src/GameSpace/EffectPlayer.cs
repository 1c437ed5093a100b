/*
 * Drives one pooled Xffect particle effect: the constructor takes a GameObject from GamePool and
 * leaves the effect inactive, play shows, places and starts it, and stop, close and free wind it
 * down to increasing degrees. Position comes from an optional bond transform plus offset, and
 * direction from lookAt, which remembers the last point it aimed at. When isMoveEffect is set
 * before play, update is registered for ENTER_FRAME and keeps the effect on the bond point and
 * aimed at that stored point each frame until it is stopped, hidden or freed. After free, play and
 * stop only log, because the Xffect reference has been cleared.
 */
using UnityEngine;
using System;
using Xft;


namespace GameSpace
{
    /// <summary>
    /// 特效播放器，用于播放一个特效的相关事件，任意动态改变前端
    /// </summary>
    public class EffectPlayer:EventDispatcher
    {
        // 绑定的对象Transform
        Transform _bondTransform;
        // 目标对象的Transform
        Transform _targetTransform;
        // 播放特效的go
        GameObject _go;
        // xffect的组件
        XffectComponent _xffect;
        // go的transform
        Transform _transform;

        // 相对于绑定对象位置的偏移
        private Vector3 _offset;

        private string _prefabName = string.Empty;
        
        // 是否需要位移
        private bool _isMoveEffect = false;

        // 目标位置
        private Vector3 _targetPos;
        // 是否拿到了目标的位置
        private bool _isHaveTargetPos = false;
        
        //是否需要释放
        bool _isFree = false;

        // 生命周期
        private float _lifeTime;
        // 生命开始时间
        private float _startTime;

        public EffectPlayer(string prefabName)
        {
            _prefabName = prefabName;
            // If the pool returns null, or the object has no XffectComponent, the constructor
            // stops early and _xffect stays null; play, stop and lookAt then only log.
            _go = GamePool.instance.createGameObject(prefabName);
            
            if (_go == null)
            {
                Debug.Log(prefabName + " effect go is null");
                return;
                
            }
            
            _xffect = _go.GetComponent<XffectComponent>();
            if (_xffect == null)
            {
                Debug.Log("_xffect is null, prefabName:"+prefabName);
                return;
            }
             // Starts inactive so nothing shows until play; the offset defaults to zero, so the
             // effect sits exactly on the bond point.
             _xffect.DeActive();
            _offset = new Vector3(0,0,0);
            _transform = _go.transform;
        }

        public GameObject go
        {
            get
            {
                return _go;
            }

        }

        /// <summary>
        /// 进行播放特效
        /// </summary>
        public void play()
        {
            if (_xffect == null)
            {
                Debug.Log("_xffect  is null");
                return;

            }
            if(!_go.activeSelf)
            {
                GameObjectUtil.show(_go);
            }
            
            // Deactivating first makes every play call go through a fresh Active, even when the
            // effect is already running.
            _xffect.DeActive();
            if (_bondTransform != null)
            {
                _transform.position = _bondTransform.position + _offset;
            }
            // Aimed from the bond point just set. lookAt also stores the point, so update() keeps
            // re-aiming at it every frame for moving effects.
            if (_targetTransform != null)
            {
                lookAt(_targetTransform.position);    
            }
            _xffect.Active();

			// The listener choice is made on each play call, so turning isMoveEffect off and
			// playing again drops the per-frame update.
			if(_isMoveEffect)
			{
				addEventListener(Events.ENTER_FRAME,update);
			}
			else
			{
				removeEventListener(Events.ENTER_FRAME,update);
			}
        }

        /// <summary>
        /// 特效是否在播放
        /// </summary>
        /// <returns></returns>
        public bool isPlay()
        {
            if (_xffect == null||_xffect.gameObject==null)
            {
                return false;
            }
       
            return _xffect.gameObject.activeSelf;
        }

        /// <summary>
        /// 播放停止
        /// </summary>
        public void stop()
        {
            if (_xffect == null)
            {
                Debug.Log("_xffect  is null");
                return;

            }

            // Only the effect is deactivated; the GameObject stays shown and owned by this player,
            // so play can start it again.
            removeEventListener(Events.ENTER_FRAME,update);
            _xffect.DeActive();
        }
        /// <summary>
        /// 播放关闭，回池
        /// </summary>
        public void close()
        {
            // 移除侦听
            removeEventListener(Events.ENTER_FRAME, update);

            if (_xffect != null)
            {
                _xffect.DeActive();
            }
            
            // Hiding keeps the GameObject with this player, unlike free, so a later play shows it
            // again.
            if (_go != null)
            {
                GameObjectUtil.hide(_go);
             
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void free()
        {
            // Set first so an update already queued for this frame unsubscribes instead of moving
            // a released object.
            _isFree = true;
            // 移除侦听
            removeEventListener(Events.ENTER_FRAME, update);

            if (_xffect != null)
            {
                _xffect.DeActive();
                 _xffect = null;
            }        
            _bondTransform = null;

            // Passes the GameObject to GamePool.gcGameObject; _go still holds the reference
            // afterwards.
            GamePool.instance.gcGameObject(_go);
        }

        /// <summary>
        /// 每帧更新
        /// </summary>
        /// <param name="evt"></param>
        private void update(Events evt)
        {
            if (_isFree)
            {
                removeEventListener(Events.ENTER_FRAME, update);
                return ;
            }

            // A hidden object ends the subscription, but this frame still repositions and re-aims
            // it.
            if (!_go.activeSelf)
            {
                removeEventListener(Events.ENTER_FRAME, update);
            }
            if (_bondTransform != null)
            {
                _transform.position = _bondTransform.position + _offset;
            }
            // Re-aims from the new position, so the direction follows bond movement; a moving
            // target transform is not tracked, only the point last given to lookAt.
            if (_isHaveTargetPos)
            {
                lookAt(_targetPos);         
            }
        }
        /// <summary>
        /// 特效的方向朝向某个点
        /// </summary>
        /// <param name="destPos"></param>
        public void lookAt(Vector3 destPos)
        {
            if (_xffect == null||_transform==null)
            {
                Debug.Log("_xffect or _transform is null.x:"+_xffect+" t:"+_transform);
                return;
            }

            _isHaveTargetPos = true;
            _targetPos = destPos;
            
            UnityEngine.Vector3 diff;
            UnityEngine.Vector3 p = _transform.position;
            // The direction is the unit vector from the current effect position to destPos, e.g.
            // from (0,0,0) to (3,0,4) it is (0.6,0,0.8); if the two points coincide, Normalize
            // leaves a zero vector.
            diff = new Vector3(destPos.x - p.x,destPos.y - p.y,destPos.z - p.z);
            diff.Normalize();
            _xffect.SetDirectionAxis(diff);
        }

        public void setPosition(Vector3 pos)
        {
            if (_transform == null)
            {
                return ;

            }
            _transform.position = pos;
        }
       
        public Transform bondTransform
        {
            get { return _bondTransform; }
            set { _bondTransform = value; }
        }

        public Transform targetTransform
        {
            get { return _targetTransform; }
            set
            {

                _targetTransform = value;
                // Aims from wherever the effect is now; play aims again after moving it to the
                // bond point.
                lookAt(_targetTransform.position);
            }
        }

        public Vector3 offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

      

        public bool isMoveEffect
        {
            get { return _isMoveEffect; }
            set { _isMoveEffect = value; }
        }

        /// <summary>
        /// 获得特效的资源
        /// </summary>
        /// <returns></returns>
        public string getPrefabName()
        {
            return _prefabName;
        }

        public float lifeTime
        {
            get { return _lifeTime; }
            set { _lifeTime = value; }
        }

        public float startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
    }
}
