using System;

/// <summary>
/// Puts a field under a named group in the inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class GroupAttribute : Attribute
{
    /// <summary>
    /// Each tagged field or property passes its group name here.
    /// </summary>
    public GroupAttribute(string name)
    {
    }
}
