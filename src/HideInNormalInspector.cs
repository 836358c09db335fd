using System;

/// <summary>
/// 通常のインスペクターで public フィールドを隠す印。実行時の効果はない。
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HideInNormalInspector : Attribute {
}
