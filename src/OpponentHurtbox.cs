/*
 * Reacts to a hit on an opponent's body part. It tags the DamageInfo with the part and bone, rolls
 * a whole-number damage value, plays a hurt sound chosen by the NPC's modelAction, and then passes
 * both to the Character.
 */
using System;
using UnityEngine;

using ZendaRa;
using ZendaRa.StrategyGameKit;

public class OpponentHurtbox : CharacterHurtBox
{
    public override void Damage(DamageInfo info)
    {
        base.Damage(info);
        info.CharacterPart = part;
        info.BoneName = gameObject.name;

        // Float Random.Range includes both ends and the cast truncates, so attack values 10 and 15
        // give a whole number from 10 to 15.
        float dmg = (int)UnityEngine.Random.Range(info.ProjectileData.attackValue, info.ProjectileData.attackValue2);

        string sound = string.Empty;
        switch (character.NpcData.modelAction)
        {
            case "100":
                sound = "HairManDamage";
                Debug.Log("...........0.0.0.");
                break;
            case "101":
                // Integer Range leaves out the upper bound, so this picks one of ft_dmg_01 to
                // ft_dmg_04.
                int rand = UnityEngine.Random.Range(1, 5);
                sound = "ft_dmg_0" + rand;
                break;
            case "102":
                sound = "SmallSisterDamage";
                break;
            case "103":
                sound = "HairManDamage";
                break;
            case "104":
                sound = "KillerDamage";
                break;
            case "105":
                sound = "GreenManDamage";
                break;
            case "106":
                sound = "ClownDamage";
                break;
        }
        AudioManager.Instance.PlayTone(sound);
        character.Damage(info, dmg);
    }

    private void Update()
    {

    }

    public void OnDestroy()
    {

    }
}
