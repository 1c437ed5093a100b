/*
 * Defines event type names as static string fields and the event object handed to listeners, which
 * carries a type string, a HashMap of data created for each instance, and a target.
 * EventDispatcher files listeners under the type string and queues one call per listener with the
 * same Events object, so data written by an earlier listener is visible to later ones in the same
 * dispatch. Two names with the same string value would reach the same listeners, so each value
 * here must stay distinct.
 */
namespace GameSpace
{
    /// <summary>
    /// 事件类
    /// </summary>
    public class Events
    {
        /// <summary>
        /// This is the only type EventDispatcher forwards to Tick.instance; EffectPlayer and
        /// UITextEffectPlayer use it for per-frame updates.
        /// </summary>
        public static string ENTER_FRAME = "enter_frame";//帧事件
        public static string PROCESS = "process";//加载进度
        public static string COMPLETE = "complete";//加载完成
        public static string FIND_PATH_COMPLETE = "find_path_complete";//寻路完成
        public static string LOAD_SCENE_COMPLETE = "load_scene_complete";//加载地图完成
        public static string ERROR = "error";//加载出错
        public static string TIMER = "timer";//定时器
        public static string BOOM_COMPLETE = "boom_complete";//爆破完成
        
        
        
        public static string SOCKET_RECEIVE_ORDER = "receive_order";//接受到指令
        /// <summary>
        /// Queued calls are matched by == on the type, an exact string comparison, so listeners
        /// should register with these fields rather than retyped text such as "connect success".
        /// </summary>
        public static string SOCKET_CONNECT_SUCCESS = "connect success";//连接成功
        public static string SOCKET_CONNECT_ERROR = "connect error";//连接失败

        public static string SOCKET_ERROR = "socket error";//socket 错误
        public static string SOCKET_CLOSE = "close";//socket 关闭

        /// <summary>
        /// These values carry a "Go" prefix, which keeps them apart from lower-case values such as
        /// "select" or "touch_down".
        /// </summary>
        public static string AWAKE = "GoAwake";//AWAKE            
        public static string UPDATE = "GoUpdate";//UPDATE			
        public static string DESTORY = "GoDestory";//DESTORY			
        public static string MOUSE_DOWN = "GoMouseDown";//MOUSE_DOWN
        public static string MOUSE_ENTER = "GoMouseEnter";//MOUSE_ENTER		
        public static string MOUSE_EXIT = "GoMouseExit";//MOUSE_EXIT
        public static string MOUSE_OVER = "GoMouseOver";//MOUSE_OVER			
        public static string MOUSE_OUT = "GoMouseOut";//MOUSE_OUT
		public static string MOUSE_CLICK = "GoMouseClick";
        public static string SLIDER_CHANGE = "SliderChange";//SliderChange
        public static string MOUSE_UP = "GoMouseUp";//MOUSE_UP
        public static string TASK_COMPLETE = "task_complete";

		public static string TOUCH_DOWN = "touch_down";
		public static string TOUCH_CLICK = "touch_click";
		public static string TOUCH_UP = "touch_up";
		public static string TOUCH_MOVE = "touch_move";
		public static string UI_TOUCH_MOVE = "ui_touch_move";
        public static string TOUCH_MOVE_END = "touch_move_end";
        public static string UI_TOUCH_MOVE_END = "ui_touch_move_end";
        public static string TOUCH_MOVE_START = "touch_move_start";
        public static string UI_TOUCH_MOVE_START = "ui_touch_move_start";

        public static string WAVE_COMPLETE = "wave_complete";

        public static string NEW_WAVE = "new_wave";

        public static string HIT_TARGET = "hit_target";

        /** 已经到达目标位置 */
        public static string ARRIVE_POS = "arrive_pos";

        public static string DEAD = "dead";

        public static string IDLE = "idle";

        /** 已经到达目标位置 */
        public static string ARRIVE = "arrive";

        public static string MOVE_MAP = "move_map";

        public static string ALERT_EVENT = "alert_event";

        public static string SELECT_STONE = "select_stone";

        public static string FIND_RANGE_ROLE = "find_range_role";

		public static string WEIBO_SHOW_COMPLETE = "weibo_show_complete";
		public static string WEIBO_SHOW_ERROR = "weibo_show_error";
		public static string WEIBO_AUTH = "weibo_auth";
		public static string WEIBO_UPLOAD_COMPLETE = "weibo_upload_complete";
		public static string WEIBO_UPLOAD_ERROR = "weibo_upload_error";
		
		public static string PVP_COMPLETE = "pvp_complete";

		public static string PATH_COMPLETE = "path_complete";

        /// <summary>
        /// webview
        /// </summary>
        public static string WEB_VIEW_LOAD_COMPLETE = "web_view_load_complete";

        public static string WEB_VIEW_LOAD_START = "web_view_load_start";

        public static string WEB_VIEW_LOAD_ERROR = "web_view_load_error";

        public static string REQUEST_URL_COMPLETE = "request_url_complete";

        public static string REQUEST_URL_ERROR = "request_url_error";

        /// <summary>
        /// 类型
        /// </summary>
        public string type = string.Empty;
        /// <summary>
        /// 数据
        /// </summary>
        public HashMap data = new HashMap();

        /// <summary>
        /// EventDispatcher.dispatch leaves this as the sender set it; it is null by default.
        /// </summary>
        public object target;

        public static string ADD_SHARE_COMPLETE = "add_share_complete";
        //确认可以继续操作
        public static string CONFIRM_SELECT = "confirm_select";

        public static string SELECT = "select";

        public static string ADD_SHOT = "add_shot";

        public static string PUT_ATTACKER = "put_attacker";

        public static string PRESS_DIR_BUTTON = "press_dir_button";
        public static string UNPRESS_DIR_BUTTON = "unpress_dir_button";

        public Events()
        {
        }
    }
}
