/*
 * Swaps a renderer's materials to the list configured for a numeric type, falling back to the
 * first configured list when no entry matches the requested type.
 */
using UnityEngine;

public class SetChangeMaterial : MonoBehaviour 
{
    public Renderer thisRenderer;
    public MaterialTypeConfig[] materialTypeConfig;

    [System.Serializable]
	public class MaterialTypeConfig
	{
        public int typeI;
		public Material[] materialList;
	}

    public void SetType(int typeI)
    {
        // With no configuration entries, nothing changes.
        if(materialTypeConfig.Length <= 0)
        {
            return;
        }

        // If no renderer was assigned, it is looked up on this object on first use.
        if(thisRenderer == null)
        {
            thisRenderer = GetComponent<Renderer>();
        }

        Material[] curMaterials = materialTypeConfig[0].materialList;
        for (int i = 0; i < materialTypeConfig.Length; i++)
        {
            if(materialTypeConfig[i].typeI == typeI)
            {
                curMaterials = materialTypeConfig[i].materialList;

                break;
            }
        }

        for (int i = 0; i < thisRenderer.materials.Length; i++)
        {
            thisRenderer.materials = curMaterials;
        }
    }
}
