/*
 * A persistent singleton that holds digit sprite sets, one array per number style, and writes
 * integers into rows of UI Image slots. Awake keeps the object across scene loads and stores it in
 * self, so callers reach SetImageNumber through SpriterNumberMgr.self. SetImageNumber splits the
 * number into digits, takes each digit's sprite from the array chosen by the style enum through
 * GetnumberSprite, and switches slots on or off. When isCell is set, it switches each slot's
 * parent object instead of the Image itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriterNumberMgr : MonoBehaviour
{
    public static SpriterNumberMgr self;

    /// <summary>
    /// Each array is indexed by a digit from 0 to 9, so every set needs ten sprites in digit order.
    /// </summary>
    public Sprite[] YellowNumSprites;
    public Sprite[] RedNumSprites;
    public Sprite[] WhiteNumSprites;
    public Sprite[] GreenNumSprites;
    public Sprite[] CoinsNumSprites;
    public Sprite[] RMBNumSprites;
    public Sprite[] LevelNumSprites;
    public Sprite[] LvNumSprites;
    public Sprite[] HurtNumSprites;
    public Sprite[] PowerNumSprites;
    public Sprite[] RMB_YellowNumSprites;
    public Sprite[] HeartNumSprites;
    public Sprite[] BossHpNumSprites;
    public Sprite[] WaveNumSprites;
    public Sprite[] HitNumSprites;
    public Sprite[] TargetNumSprites;
    public Sprite[] ChapterNumSprites;
    public Sprite[] RMBBlueSprites;
    public Sprite[] DistanceSprites;
    public Sprite[] EndLessWaveSprites;
    public Sprite[] EndLessWave1Sprites;
    public Sprite[] DebuffGreenNums;
    public Sprite[] DebuffRedNums;
    public Sprite[] DebuffProNums;
    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        self = this;
    }

    public void SetImageNumber(int number, Image[] images, UiMgr.NumSpriteEnum numSpriteEnum, bool isCell, bool isShowZero)
    {
        string s = number.ToString();
        int length = s.Length;
        // ints has one entry per character of the number's decimal text and is filled from the
        // last index, so ints[0] holds the most significant digit: 305 gives [3, 0, 5].
        int[] ints = new int[length];

        // A number of 0 always shows its single 0 digit.
        isShowZero = number == 0 ? true : isShowZero;
        //分离
        for (int i = ints.Length - 1; i >= 0; i--)
        {
            ints[i] = number % 10;
            number = number / 10;
        }

        // Once any digit is shown, beShow keeps the later zeros visible, so 305 shows all three
        // digits instead of dropping the middle 0.
        bool beShow = false;
        //赋值
        for (int i = 0; i < images.Length; i++)
        {
            // Digits fill slots from index 0, and slots past the digit count are hidden, so 305 in
            // five slots fills slots 0 to 2 and hides 3 and 4. With fewer slots than digits, the
            // loop stops at the last slot and the trailing digits are not drawn.
            if (i >= ints.Length)
            {
                if (isCell)
                    images[i].transform.parent.gameObject.SetActive(false);
                else
                    images[i].gameObject.SetActive(false);
            }
            else if (ints[i] > 0 || isShowZero || beShow)
            {
                beShow = true;
                images[i].sprite = GetnumberSprite(numSpriteEnum, ints[i]);

                if (isCell)
                    images[i].transform.parent.gameObject.SetActive(true);
                else
                    images[i].gameObject.SetActive(true);
            }
            else
            {
                if (isCell)
                    images[i].transform.parent.gameObject.SetActive(false);
                else
                    images[i].gameObject.SetActive(false);
            }
        }
    }

    Sprite GetnumberSprite(UiMgr.NumSpriteEnum numSpriteType, int i)
    {
        switch (numSpriteType)
        {
            case UiMgr.NumSpriteEnum.Yellow:
                return YellowNumSprites[i];

            case UiMgr.NumSpriteEnum.Red:
                return RedNumSprites[i];

            case UiMgr.NumSpriteEnum.White:
                return WhiteNumSprites[i];

            case UiMgr.NumSpriteEnum.Green:
                return GreenNumSprites[i];

            case UiMgr.NumSpriteEnum.CoinsNum:
                return CoinsNumSprites[i];

            case UiMgr.NumSpriteEnum.RMBNum:
                return RMBNumSprites[i];

            case UiMgr.NumSpriteEnum.LevelNum:
                return LevelNumSprites[i];

            case UiMgr.NumSpriteEnum.LvNum:
                return LvNumSprites[i];

            case UiMgr.NumSpriteEnum.HurtNum:
                return HurtNumSprites[i];

            case UiMgr.NumSpriteEnum.PowerNum:
                return PowerNumSprites[i];

            case UiMgr.NumSpriteEnum.RMB_YellowNum:
                return RMB_YellowNumSprites[i];

            case UiMgr.NumSpriteEnum.HeartNum:
                return HeartNumSprites[i];

            case UiMgr.NumSpriteEnum.BossHp:
                return BossHpNumSprites[i];

            case UiMgr.NumSpriteEnum.WaveNum:
                return WaveNumSprites[i];

            case UiMgr.NumSpriteEnum.HitNum:
                return HitNumSprites[i];

            case UiMgr.NumSpriteEnum.TargetNum:
                return TargetNumSprites[i];

            case UiMgr.NumSpriteEnum.ChapterNum:
                return ChapterNumSprites[i];

            case UiMgr.NumSpriteEnum.RMB_Blue:
                return RMBBlueSprites[i];

            case UiMgr.NumSpriteEnum.DistanceNum:
                return DistanceSprites[i];

            case UiMgr.NumSpriteEnum.EndLessWaveNum:
                return EndLessWaveSprites[i];
            case UiMgr.NumSpriteEnum.EndLessWaveNum1:
                return EndLessWave1Sprites[i];
            case UiMgr.NumSpriteEnum.Debuff_Green:
                return DebuffGreenNums[i];
            case UiMgr.NumSpriteEnum.Debuff_Red:
                return DebuffRedNums[i];
            case UiMgr.NumSpriteEnum.Debuff_Pro:
                return DebuffProNums[i];

            default:
                // Any style without its own case falls back to the coin sprites.
                return CoinsNumSprites[i];
        }
    }

}
