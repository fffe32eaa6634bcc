/*
 * A SkyEnemy with no members of its own; all of its behaviour comes from SkyEnemy.
 */
using UnityEngine;
using LitJson;
public class Monster8 : SkyEnemy
{
  
}
