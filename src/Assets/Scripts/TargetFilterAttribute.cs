/*
 * Tags a method with an integer code that GoodScript matches by reflection; a method can carry
 * only one, and subclasses do not inherit it.
 */
using System;

[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
public class TargetFilterAttribute : Attribute
{
    private int _filterTypeCode;

    public TargetFilterAttribute(int type)
    {
        this._filterTypeCode = type;
    }

    public int FilterTypeCode
    {
        get
        {
            return this._filterTypeCode;
        }
    }
}
