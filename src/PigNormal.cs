using UnityEngine;
using LitJson;
/// <summary>
/// Plain ground enemy with no behaviour of its own beyond Enemy.
/// </summary>
public class PigNormal : Enemy
{
    
}
