// Stand-in for the torredex chat SDK: the base of a behaviour that listens to the chat service. Its
// callbacks are delivered on the engine's frames once a listener has started.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace torredex
{
    public class TorredexMonoBehaviour : MonoBehaviour
    {
        // Delivers the chat service's pending callbacks on each frame from now on.
        public void Start()
        {
            StartCoroutine(DeliverCallbacks());
        }

        private IEnumerator DeliverCallbacks()
        {
            while (true)
            {
                TorredexAPI.GetInstance().Dispatch();
                yield return null;
            }
        }

        public virtual void onLogin(TorredexStatusCode code, TorredexUser user)
        {
        }

        public virtual void onEnterRoom(TorredexStatusCode code, TorredexRoom room)
        {
        }

        public virtual void onGetMessageList(TorredexStatusCode code, List<TorredexMessage> list)
        {
        }

        public virtual void onSendMessage(TorredexStatusCode code, TorredexMessage message)
        {
        }

        public virtual void onReceiveMessage(TorredexMessage message)
        {
        }

        public virtual void onStartTalk(TorredexStatusCode code, TorredexChatTarget target, bool isRealTime)
        {
        }

        public virtual void onStopTalk(TorredexStatusCode code, bool isVoiceReal, TorredexMessage message)
        {
        }

        public virtual void onDownloadMediaInMessage(TorredexStatusCode code, TorredexMessage message)
        {
        }

        public virtual void onPlayStart(TorredexStatusCode code, TorredexMessage message)
        {
        }

        public virtual void onPlayStop()
        {
        }

        public virtual void onAddBlocked(TorredexStatusCode code, TorredexUser user)
        {
        }
    }
}
