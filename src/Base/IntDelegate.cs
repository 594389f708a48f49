/// <summary>
/// A callback with a number, such as the index that was chosen.
/// </summary>
public delegate void IntDelegate(int value);
