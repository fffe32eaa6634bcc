using System.Collections.Generic;
using UnityEngine;

// Moves its object along paths, one after another. A path's points are the children of movePath,
// placed from where the object is when that path starts; there the object turns to startAngle, then
// it moves at moveSpeed and, with BeRotationTargetPath, faces the point it goes to. A tracker is one
// path followed until SetEndTracker; SetTargetDead drops the paths and the object moves on its own.
public class MovePathControl : MonoBehaviour
{
    List<AddMovePath> movePaths;
    int pathI, pointI;
    Vector3 startPos;

    public void SetInit(List<AddMovePath> paths)
    {
        movePaths = paths;
        SetPath(0);
    }

    public void SetTracker(AddMovePath tracker)
    {
        SetInit(new List<AddMovePath> { tracker });
    }

    public void SetEndTracker()
    {
        SetTargetDead();
    }

    public void SetTargetDead()
    {
        movePaths = null;
    }

    void SetPath(int index)
    {
        pathI = index;
        pointI = 0;
        startPos = transform.position;
        if (pathI < movePaths.Count)
        {
            transform.eulerAngles = movePaths[pathI].startAngle;
        }
    }

    void Update()
    {
        if (movePaths == null || pathI >= movePaths.Count)
        {
            return;
        }
        AddMovePath path = movePaths[pathI];
        if (pointI >= path.movePath.childCount)
        {
            SetPath(pathI + 1);
            return;
        }
        Vector3 target = startPos + path.movePath.GetChild(pointI).localPosition;
        if (path.BeRotationTargetPath)
        {
            transform.LookAt(target);
        }
        transform.position = Vector3.MoveTowards(transform.position, target, path.moveSpeed * Tool.deltaTime);
        if (transform.position == target)
        {
            pointI++;
        }
    }
}
