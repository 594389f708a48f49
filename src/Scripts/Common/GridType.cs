/// <summary>
/// 格子所处的拖拽层级，由拖拽、放置组件在面板上设置
/// </summary>
public enum GridType
{
}
