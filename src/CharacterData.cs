using System.Collections.Generic;

/// <summary>
/// One hero of the player: lock state, unlock price, outfit and owned skills.
/// </summary>
public class CharacterData
{
    /// <summary>Hero id 1 to 4.</summary>
    public int charID;
    /// <summary>Model name: Cohen, Roy, Bernard or Ruby.</summary>
    public string charName;
    public bool isLocked;
    /// <summary>Unlock price: 5000 or more in gold, less in diamonds.</summary>
    public int unlockMoney;
    public CharacterOutfit outfit = new CharacterOutfit();
    internal List<CharacterSkillData> skills = new List<CharacterSkillData>();

    public CharacterData(int charID, string charName, bool isLocked, int unlockMoney, int defaultGunID)
    {
        this.charID = charID;
        this.charName = charName;
        this.isLocked = isLocked;
        this.unlockMoney = unlockMoney;
        outfit.currentGunID = defaultGunID;
    }

    /// <summary>
    /// The owned skill, or null.
    /// </summary>
    public CharacterSkillData GetSkill(int skillID)
    {
        return skills.Find(s => s.skillID == skillID);
    }

    /// <summary>
    /// Sets the skill to that level, adding it when not owned; level 1 buys it.
    /// </summary>
    public void UpgradeSkill(int skillID, int level)
    {
        CharacterSkillData skill = GetSkill(skillID);
        if (skill == null)
        {
            skill = new CharacterSkillData { skillID = skillID };
            skills.Add(skill);
        }
        skill.skillLevel = level;
    }
}

/// <summary>
/// What a hero has equipped: a gun and five skill slots (an id of 5000 or less means empty).
/// </summary>
public class CharacterOutfit
{
    public int currentGunID;
    public int[] currentSkill = new int[5];
}
