/*
 * Every frame, sets the skinned mesh's first material texture from the parent's X scale: texture2
 * when it equals initLocalScaleX, texture1 when it equals the negated value.
 */
using UnityEngine;

public class ChangeTexture : MonoBehaviour
{
    public Transform parentTF;
    public Texture texture1;
    public Texture texture2;
    public SkinnedMeshRenderer thisSkin;
    public float initLocalScaleX;

    private void Update()
    {
        if (parentTF != null)
        {
            // Uses exact float equality, so any other X scale leaves the texture unchanged.
            if (parentTF.localScale.x == initLocalScaleX&& thisSkin.materials[0].mainTexture != texture2)
            {
                thisSkin.materials[0].mainTexture = texture2;
            }
            // If initLocalScaleX is zero, both tests match and texture1 wins because this check
            // runs second.
            if (parentTF.localScale.x == -initLocalScaleX && thisSkin.materials[0].mainTexture != texture1)
            {
                thisSkin.materials[0].mainTexture = texture1;
            }
        }
        
    }

    
}
