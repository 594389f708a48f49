/// <summary>
/// A callback with a string, such as the name of the button that was clicked.
/// </summary>
public delegate void StringDelegate(string value);
