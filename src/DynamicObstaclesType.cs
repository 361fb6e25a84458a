/// <summary>
/// Members are numbered 0–4 in declaration order; the trailing comma adds none.
/// </summary>
public enum DynamicObstaclesType
{
    /// <summary>
    /// 汽车
    /// </summary>
    汽车,
    /// <summary>
    /// 煤炭
    /// </summary>
    煤炭,
    /// <summary>
    /// 雾霾气团
    /// </summary>
    雾霾气团,
    /// <summary>
    /// 开采车
    /// </summary>
    开采车,
    /// <summary>
    /// 木材
    /// </summary>
    木材,
}
