/// <summary>
/// Values follow declaration order from 0, so reordering changes any serialized value.
/// </summary>
public enum AdventureLevelType
{
    /// <summary>
    /// 有尽模式
    /// </summary>
    有尽模式,
    /// <summary>
    /// 煤炭发电厂
    /// </summary>
    煤炭发电厂 = 有尽模式,
    /// <summary>
    /// 无尽模式
    /// </summary>
    无尽模式
}
