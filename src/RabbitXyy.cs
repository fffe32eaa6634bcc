using UnityEngine;

/// <summary>
/// 小羽羽
/// </summary>
public class RabbitXyy : RabbitBase
{
}
