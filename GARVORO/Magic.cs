/*
 * Holds one spell's data and builds the game's spell list. AddAll walks every entry of
 * Game1.magicData, copies its fields into a new Magic and appends it to the shared
 * Game1.arrayMagic.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
namespace GARVORO
{
    public class Magic
    {
        public int No;
        public string Name;
        public byte Type;
        public string Mes;

        public int Kouka;
        public int EffectNo;

        public int Attribute; // 属性 
        public int Mp; // 魔法消费mp

        /// <summary>
        /// Holds three values, filled by AddAll from ClassLv1, ClassLv2 and ClassLv3 in that order.
        /// </summary>
        public int[] Lv = new int[3];

        /// <summary>
        /// 魔法列表添加
        /// </summary>
        public void AddAll()
        {
            for (int i = 0; i < Game1.magicData.Length; i++)
            {
                Magic spell = new Magic();
                spell.No = Game1.magicData[i].No;
                spell.Name = Game1.magicData[i].Name;
                spell.Mes = Game1.magicData[i].Explanation;
                spell.Mp = Game1.magicData[i].Mp;
                spell.Kouka = Game1.magicData[i].Point;
                spell.Type = Game1.magicData[i].Range;

                spell.EffectNo = Game1.magicData[i].EffectNo;

                spell.Attribute = Game1.magicData[i].Attribute;

                spell.Lv[0] = Game1.magicData[i].ClassLv1;
                spell.Lv[1] = Game1.magicData[i].ClassLv2;
                spell.Lv[2] = Game1.magicData[i].ClassLv3;

                // Appends without clearing the list first, so each call adds the full set of
                // spells again.
                Game1.arrayMagic.Add(spell);
            }
        }
    }
}
