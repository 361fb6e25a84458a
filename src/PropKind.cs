/// <summary>
/// Values 0–2 follow declaration order; append new kinds to keep existing values.
/// </summary>
public enum PropKind
{
    /// <summary>
    /// 风的祝福
    /// </summary>
    风的祝福,
    /// <summary>
    /// 护盾
    /// </summary>
    护盾,
    /// <summary>
    /// 无敌防护
    /// </summary>
    无敌防护
}
