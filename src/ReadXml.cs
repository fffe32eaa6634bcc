/*
 * Loads player, weapon and skill settings from XML text assets in Resources into static lists when
 * the component wakes, and exposes itself through the static self. One role file fills a single
 * PlayerConfigue, five weapon files fill WeaponConfigue entries, and three skill files fill
 * PlayerSkillConfigue entries. Root attributes set scalar fields, and each level child adds one
 * value to the per-level lists, so list order follows the order of level elements. Every list is
 * cleared before it is refilled, so waking a second instance replaces the data rather than
 * duplicating it.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

// 角色数据
public class ReadXml : MonoBehaviour {
    public static ReadXml self;
    void Awake() {
        self = this;
        loadXML();
    }

    public static List<PlayerConfigue> All_Player_Datas = new List<PlayerConfigue>();
    public static List<WeaponConfigue> All_Weapon_Datas = new List<WeaponConfigue>();
    public static List<PlayerSkillConfigue> All_PlayerSkill_Datas = new List<PlayerSkillConfigue>();
    private void loadXML() {
        XmlDocument doc = new XmlDocument();
        // A null XmlResolver stops the parser from fetching external entities or DTDs.
        doc.XmlResolver = null;
        All_Player_Datas.Clear();
        // A TextAsset must exist at this Resources path for txt.text to be read.
        TextAsset txt = Resources.Load("AllDatas/RoleDatas/role_1") as TextAsset;
        doc.LoadXml(txt.text);
        XmlElement root = doc.DocumentElement;
        XmlNodeList roleList = root.SelectNodes("level");
        PlayerConfigue player = new PlayerConfigue();
        // Each attribute must be present and hold an integer, or int.Parse throws and loading
        // stops.
        player.MaxAngle = int.Parse(root.GetAttribute("MaxAngle"));
        player.AngleAddWithCombo = int.Parse(root.GetAttribute("AngleAddWithCombo"));
        player.MinDistanceOfTank = int.Parse(root.GetAttribute("MinDistanceOfTank"));
        foreach (XmlElement item in roleList) {
            player.Hp.Add(int.Parse(item.GetAttribute("Hp")));
            player.Damage.Add(int.Parse(item.GetAttribute("Damage")));
        }
        All_Player_Datas.Add(player);

        //武器的数据
        All_Weapon_Datas.Clear();
        // Weapon files are read as Weapon_1 to Weapon_5. The id attribute, not the file number,
        // sets weaponI, while position in All_Weapon_Datas follows file order.
        for (int i = 1; i <= 5; i++) {
            txt = Resources.Load("AllDatas/WeaponDatas/Weapon_" + i) as TextAsset;
            doc.LoadXml(txt.text);
            root = doc.DocumentElement;
            WeaponConfigue weapon = new WeaponConfigue();
            weapon.weaponI = int.Parse(root.GetAttribute("id"));
            weapon.name = root.GetAttribute("name");
            roleList = root.SelectNodes("level");
            foreach (XmlElement item in roleList) {
                weapon.Damage.Add(int.Parse(item.GetAttribute("hurt")));
                // float.Parse uses the invariant culture, so decimal separators do not depend on the
                // device locale.
                weapon.AttackSpeed.Add(float.Parse(item.GetAttribute("attack_speed"), CultureInfo.InvariantCulture));
            }
            All_Weapon_Datas.Add(weapon);
        }

        //技能的数据
        All_PlayerSkill_Datas.Clear();
        for (int i = 1; i <= 3; i++) {
            txt = Resources.Load("AllDatas/SkillDatas/Skill_" + i) as TextAsset;
            doc.LoadXml(txt.text);
            root = doc.DocumentElement;
            PlayerSkillConfigue skill = new PlayerSkillConfigue();
            skill.costAngle = int.Parse(root.GetAttribute("costAngle"));
            skill.skillCD = float.Parse(root.GetAttribute("skillCD"), CultureInfo.InvariantCulture);
            skill.playerSkillType = int.Parse(root.GetAttribute("SkillType"));
            roleList = root.SelectNodes("level");
            foreach (XmlElement item in roleList) {
                skill.Damage.Add(int.Parse(item.GetAttribute("Damage")));
                // StunTm values are parsed as whole numbers and then widened into the float list.
                skill.StunTm.Add(int.Parse(item.GetAttribute("StunTm")));
                skill.ShieldTm.Add(int.Parse(item.GetAttribute("ShieldTm")));
                skill.ShieldReceiveDamage.Add(int.Parse(item.GetAttribute("ShieldReceiveDamage")));
            }
            All_PlayerSkill_Datas.Add(skill);
        }
    }

}

/// <summary>
/// Hp and Damage hold one value per level element in the role file, in file order.
/// </summary>
public class PlayerConfigue {
    public int MaxAngle;
    public int AngleAddWithCombo;
    public float MinDistanceOfTank;
    public List<int> Hp = new List<int>();
    public List<int> Damage = new List<int>();
}
public class WeaponConfigue {
    public int weaponI;
    public string name;
    public List<int> Damage = new List<int>();
    public List<float> AttackSpeed = new List<float>();
}
public class PlayerSkillConfigue {
    public int costAngle;
    public float skillCD;
    public int playerSkillType;
    public List<int> Damage = new List<int>();
    public List<float> StunTm = new List<float>();
    public List<int> ShieldTm = new List<int>();
    public List<int> ShieldReceiveDamage = new List<int>();
}
