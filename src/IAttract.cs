using UnityEngine;

// A pick-up the player's magnet pulls in (Data.attracts).
public interface IAttract
{
    Vector3 GetPos();
    void SetBeAttract();
    void StartAttract(bool start);
}
