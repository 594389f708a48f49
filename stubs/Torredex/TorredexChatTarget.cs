/*
 * Stores chat target fields and builds a user, room or group from a JSON type code.
 */
using torredex;
using gotyejson;
using System;
namespace torredex
{
	public class TorredexChatTarget
	{
		public TorredexChatTarget()
		{
		}
		public long ID
		{
			get;
			set;
		}
		public string Name
		{
			get;
			set;
		}
		public TorredexChatTargetType Type
		{
			get;
			set;
		}
		public TorredexMedia Icon
		{
			get;
			set;
		}
		public string Info
		{
			get;
			set;
		}
		public bool HasGotDetail
		{
			get;
			set;
		}
		public static TorredexChatTarget jsonToSession(TorredexJsonData jsonObject)
		{
			TorredexChatTarget torredexChatTarget = null;
			int start = (int)jsonObject["id"];
			string nameStr = (string)jsonObject["name"];
			int num = (int)jsonObject["type"];
			if (num == 0)
			{
				torredexChatTarget = new TorredexUser(nameStr);
			}
			else
			{
				if (num == 1)
				{
					torredexChatTarget = new TorredexRoom(start);
				}
				else
				{
					torredexChatTarget = new TorredexGroup((long)start);
				}
			}
			return torredexChatTarget;
		}
	}
}
