/// <summary>
/// Numbered 0 and 1 by order; reordering changes serialized values.
/// </summary>
public enum SourceType
{
    /// <summary>
    /// 音效
    /// </summary>
    音效,
    /// <summary>
    /// 背景音乐
    /// </summary>
    背景音乐
}
