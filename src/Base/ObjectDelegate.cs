/// <summary>
/// A callback with an object, such as the data of the item that was chosen.
/// </summary>
public delegate void ObjectDelegate(object value);
