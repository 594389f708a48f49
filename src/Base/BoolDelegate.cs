/// <summary>
/// A callback with a yes or no, such as the answer of a message box.
/// </summary>
public delegate void BoolDelegate(bool value);
