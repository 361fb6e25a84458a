/// <summary>
/// Eight members numbered 0–7 by order; inserting or reordering shifts every later value.
/// </summary>
public enum AdventureScene
{
    /// <summary>
    /// 煤炭加工厂
    /// </summary>
    煤炭加工厂,
    /// <summary>
    /// 煤炭发电厂
    /// </summary>
    煤炭发电厂,
    /// <summary>
    /// 炼油厂
    /// </summary>
    炼油厂,
    /// <summary>
    /// 化工厂
    /// </summary>
    化工厂,
    /// <summary>
    /// 核电站
    /// </summary>
    核电站,
    /// <summary>
    /// 太阳能站
    /// </summary>
    太阳能站,
    /// <summary>
    /// 生物能厂
    /// </summary>
    生物能厂,
    /// <summary>
    /// 森林
    /// </summary>
    森林
}
