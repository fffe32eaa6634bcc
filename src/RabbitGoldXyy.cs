using UnityEngine;
using DG.Tweening;

//大哥大
public class RabbitGoldXyy : RabbitBase
{


}
