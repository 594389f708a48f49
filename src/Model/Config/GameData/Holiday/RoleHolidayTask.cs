/*
 * Holds one role's task list for a single holiday and returns a task by its position in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
[ProtoContract]
public class RoleHolidayTask
{
    /// <summary>
    ///  角色当前正在处理的列表
    /// </summary>
    [ProtoMember(1)]
    public List<TaskSimpleConfig> HolidayTaskList;

    /// <summary>
    /// 节日id
    /// </summary>
    [ProtoMember(2)]
    public int HolidayId;

    public TaskSimpleConfig GetTaskByIndex(int index)
    {
        // Returns null instead of throwing when the list is missing or the index is outside
        // 0..Count-1; for example, with 3 tasks, index 3 gives null.
        if (this.HolidayTaskList != null && index >= 0 && index < HolidayTaskList.Count)
        {
            return HolidayTaskList[index];
        }
        return null;
    }
}
