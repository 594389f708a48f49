// Stand-in for the torredex chat SDK: the chat service, run in-process. A user logs in by name, enters
// rooms, and sends text or voice messages to a room; the room keeps its messages for the whole run. Each
// call answers through the listeners' callbacks, queued and delivered on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace torredex
{
    public class TorredexAPI
    {
        private static TorredexAPI instance;

        private readonly List<TorredexMonoBehaviour> listeners = new List<TorredexMonoBehaviour>();
        private readonly Queue<Action<TorredexMonoBehaviour>> pending = new Queue<Action<TorredexMonoBehaviour>>();
        // Messages of each room by room ID, oldest first.
        private readonly Dictionary<long, List<TorredexMessage>> roomMessages = new Dictionary<long, List<TorredexMessage>>();

        private TorredexUser user;

        private TorredexChatTarget talkTarget;
        private bool talkRealTime;
        private float talkStart;
        private int talkMaxDuration;

        private TorredexMessage playing;
        private float playEnd;

        public static TorredexAPI GetInstance()
        {
            if (instance == null)
            {
                instance = new TorredexAPI();
            }
            return instance;
        }

        public void AddListener(TorredexMonoBehaviour listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public TorredexStatusCode Login(string name, string password)
        {
            TorredexUser loggedIn = new TorredexUser(name);
            user = loggedIn;
            Post(listener => listener.onLogin(TorredexStatusCode.CodeOK, loggedIn));
            return TorredexStatusCode.CodeOK;
        }

        public void Logout()
        {
            user = null;
            talkTarget = null;
        }

        public void EnterRoom(TorredexRoom room)
        {
            MessagesOf(room);
            Post(listener => listener.onEnterRoom(TorredexStatusCode.CodeOK, room));
        }

        // Every room's messages are delivered while the user is logged in, so no session needs activating.
        public void ActiveSession(TorredexChatTarget target)
        {
        }

        // The target's messages, newest first; the same list also comes through onGetMessageList.
        public List<TorredexMessage> GetMessageList(TorredexChatTarget target, bool more)
        {
            List<TorredexMessage> list = new List<TorredexMessage>(MessagesOf(target));
            list.Reverse();
            List<TorredexMessage> answer = new List<TorredexMessage>(list);
            Post(listener => listener.onGetMessageList(TorredexStatusCode.CodeOK, answer));
            return list;
        }

        // Sends as the logged-in user: the room keeps the message, and this client's listeners get it back
        // through onSendMessage with its sender and text.
        public void SendMessage(TorredexMessage message)
        {
            message.Sender = user;
            MessagesOf(message.Receiver).Add(message);
            Post(listener => listener.onSendMessage(TorredexStatusCode.CodeOK, message));
        }

        public void StartTalk(TorredexChatTarget target, TorredexWhineMode mode, bool realTime, int maxDuration)
        {
            talkTarget = target;
            talkRealTime = realTime;
            talkStart = Time.time;
            talkMaxDuration = maxDuration;
            Post(listener => listener.onStartTalk(TorredexStatusCode.CodeOK, target, realTime));
        }

        // Ends the recording as an audio message to the talk's target, as long as the talk lasted.
        public void StopTalk()
        {
            if (talkTarget == null)
            {
                return;
            }
            TorredexMessage message = new TorredexMessage();
            message.Type = TorredexMessageType.Audio;
            message.Receiver = talkTarget;
            message.Media = new TorredexMedia();
            message.Media.Duration = Math.Min((int)((Time.time - talkStart) * 1000), talkMaxDuration);
            bool realTime = talkRealTime;
            talkTarget = null;
            Post(listener => listener.onStopTalk(TorredexStatusCode.CodeOK, realTime, message));
        }

        // A message's voice is already here.
        public void DownloadMediaInMessage(TorredexMessage message)
        {
            Post(listener => listener.onDownloadMediaInMessage(TorredexStatusCode.CodeOK, message));
        }

        // Plays an audio message for its length; a text message has nothing to play.
        public void PlayMessage(TorredexMessage message)
        {
            if (message.Media == null)
            {
                return;
            }
            playing = message;
            playEnd = Time.time + message.Media.Duration / 1000f;
            Post(listener => listener.onPlayStart(TorredexStatusCode.CodeOK, message));
        }

        public void StopPlay()
        {
            if (playing != null)
            {
                playing = null;
                Post(listener => listener.onPlayStop());
            }
        }

        // Called on each frame: ends a finished playback and delivers the callbacks queued before this frame.
        internal void Dispatch()
        {
            if (playing != null && Time.time >= playEnd)
            {
                playing = null;
                Post(listener => listener.onPlayStop());
            }
            listeners.RemoveAll(listener => listener == null);
            int count = pending.Count;
            for (int i = 0; i < count; i++)
            {
                Action<TorredexMonoBehaviour> callback = pending.Dequeue();
                foreach (TorredexMonoBehaviour listener in listeners.ToArray())
                {
                    try
                    {
                        callback(listener);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                }
            }
        }

        private void Post(Action<TorredexMonoBehaviour> callback)
        {
            pending.Enqueue(callback);
        }

        private List<TorredexMessage> MessagesOf(TorredexChatTarget target)
        {
            List<TorredexMessage> messages;
            if (!roomMessages.TryGetValue(target.ID, out messages))
            {
                messages = new List<TorredexMessage>();
                roomMessages[target.ID] = messages;
            }
            return messages;
        }
    }
}
