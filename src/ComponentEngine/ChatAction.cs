/*
 * Chat action carrying an arbitrary message object and a keep time. Its metadata uses the chat
 * flag (16) as both base type and respect mask, with no squeeze mask, and Start just copies the
 * actor into unit.
 */
namespace ComponentEngine
{
    public class ChatAction : ActionBase
    {
        public object msg;
        public int iKeepTime; //server only
        public DomeUnitCore unit;

        public ChatAction()
        {
            metainfo.base_type = ActionEnum.kActionChat;
            metainfo.respect_affairs = 0;
            metainfo.respect_actions = ActionEnum.kActionChat;
            metainfo.squeeze_actions = 0;
        }
        public void Init(object msg, int keep_time)
        {
            this.msg = msg;
            this.iKeepTime = keep_time;
        }
        public override void Start(DomeSceneCore scene, uint now)
        {
            unit = this.actor;
          
        }
    }
}
