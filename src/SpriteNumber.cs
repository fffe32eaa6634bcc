/*
 * Displays an integer through child Image components used as digit slots, leaving the sprite
 * choice to SpriterNumberMgr along with the colour and the beCell and beShowZero flags. setNumber
 * stores the value and draws it at once. Update redraws whenever the stored value differs from the
 * one Update last drew, which also covers a setNumber call made while the manager was absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteNumber : MonoBehaviour
{
    public UiMgr.NumSpriteEnum color;

    public bool beCell;
    public bool beShowZero;

    Image[] NumImage;
    int nums = 0;
    int curnums = -1;

    void Awake()
    {
        // Every child is a slot, in child order. With no children NumImage stays null and nothing
        // is ever drawn.
        int count = transform.childCount;
        if(count != 0)
        {
            NumImage = new Image[count];
        }
        for (int i = 0; i < count; i++)
        {
            NumImage[i] = transform.GetChild(i).GetComponent<Image>();
        }
    }

    void Update()
    {
        if (NumImage != null && curnums != nums)
        {
            curnums = nums;
            if(SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
            }
        }
    }

    public void setNumber(int num)
    {
        nums = num;
        if (NumImage != null)
        {
            if(SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(num, NumImage, color, beCell, beShowZero);
            }
        }
    }

    public void setNumber(float num)
    {
        // The cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
        nums = (int)num;
        if (NumImage != null)
        {
            if(SpriterNumberMgr.self)
            {
                SpriterNumberMgr.self.SetImageNumber(nums, NumImage, color, beCell, beShowZero);
            }
        }
    }
}
