/*
 * Turns a buff definition into a live buff object by reading its class-type string and building
 * the matching BuffParent subclass, passing the same six arguments through unchanged. A static
 * table from type name to index is built on the first call that has a non-null key and is reused
 * on every later call. The index then picks a constructor in the switch. Three names all build
 * ExplosionDamage and differ only in the ExplosionDamageType they pass. A null or unlisted name
 * gives null, so callers must check the result.
 */
using System.Collections.Generic;
using UnityEngine;

    public static class BuffManager
    {
        /// <summary>
        /// Maps each buff class-type name to a switch index. It stays null until the first
        /// CreateBuff call whose key is non-null.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int> _classTypeMap;

        /// <summary>
        /// Only _b._classType is read here; the rest goes straight to the constructor. Example: a
        /// BuffBasic whose _classType is "Thorns" looks up 7, hits case 7 and returns a new Thorns.
        /// </summary>
        public static BuffParent CreateBuff(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri) 
        {
            string key = _b._classType;
            int classIndex;
            // Dictionary lookups throw on a null key, so a null type skips the table entirely and
            // falls through to the null return.
            if (key != null)
            {
                if (_classTypeMap == null)
                {
                    // The capacity of 30 matches the 30 entries below. Indices 0 to 29 must stay
                    // in step with the case labels in the switch. A new type needs both an entry
                    // here and a case there, and each name may appear only once because Add throws
                    // on duplicates.
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(30);
                    dictionary.Add("BuffParent", 0);
                    dictionary.Add("HealAbsorb", 1);
                    dictionary.Add("StatBuff", 2);
                    dictionary.Add("HealthDamage", 3);
                    dictionary.Add("DotDamage", 4);
                    dictionary.Add("DotHeal", 5);
                    dictionary.Add("BuffCancel", 6);
                    dictionary.Add("Thorns", 7);
                    dictionary.Add("BuffProtect", 8);
                    dictionary.Add("BuffCopy", 9);
                    dictionary.Add("AddedBuff", 10);
                    dictionary.Add("DiedBuff", 11);
                    dictionary.Add("InitTurnBuff", 12);
                    dictionary.Add("CharTypeBuff", 13);
                    dictionary.Add("CriticalBuff", 14);
                    dictionary.Add("ExplosionDamage", 15);
                    dictionary.Add("ExplosionDamageStatIgnore", 16);
                    dictionary.Add("ExplosionDamageProtectIgnore", 17);
                    dictionary.Add("ExplosionHeal", 18);
                    dictionary.Add("Revival", 19);
                    dictionary.Add("CountGuard", 20);
                    dictionary.Add("WoundedAdd", 21);
                    dictionary.Add("DiedAdd", 22);
                    dictionary.Add("EnemyHealthDamage", 23);
                    dictionary.Add("CreatorUseTypeCancel", 24);
                    dictionary.Add("OtherDiedAdd", 25);
                    dictionary.Add("DuelAdd", 26);
                    dictionary.Add("EnergyGuard", 27);
                    dictionary.Add("DodgeReduceDamage", 28);
                    dictionary.Add("NormalAttackAdd", 29);
                    _classTypeMap = dictionary;
                }
                // The default comparer is case-sensitive, so "thorns" would not match "Thorns" and
                // would end in null.
                if (_classTypeMap.TryGetValue(key, out classIndex))
                {
                    switch (classIndex)
                    {
                        case 0:
                            return new BuffParent(_b, _o, _c, _dv, _dg, _cri);
                        case 1:
                            return new HealAbsorb(_b, _o, _c, _dv, _dg, _cri);
                        case 2:
                            return new StatBuff(_b, _o, _c, _dv, _dg, _cri);
                        case 3:
                            return new HealthDamage(_b, _o, _c, _dv, _dg, _cri);
                        case 4:
                            return new DotDamage(_b, _o, _c, _dv, _dg, _cri);
                        case 5:
                            return new DotHeal(_b, _o, _c, _dv, _dg, _cri);
                        case 6:
                            return new BuffCancel(_b, _o, _c, _dv, _dg, _cri);
                        case 7:
                            return new Thorns(_b, _o, _c, _dv, _dg, _cri);
                        case 8:
                            return new BuffProtect(_b, _o, _c, _dv, _dg, _cri);
                        case 9:
                            return new BuffCopy(_b, _o, _c, _dv, _dg, _cri);
                        case 10:
                            return new AddedBuff(_b, _o,_c, _dv, _dg, _cri);
                        case 11:
                            return new DiedBuff(_b, _o, _c, _dv, _dg, _cri);
                        case 12:
                            return new InitTurnBuff(_b, _o, _c, _dv, _dg, _cri);
                        case 13:
                            return new CharTypeBuff(_b, _o, _c, _dv, _dg, _cri);
                        case 14:
                            return new CriticalBuff(_b, _o, _c, _dv, _dg, _cri);
                        case 15:
                            // Cases 15 to 17 share one class. EDT_STAT_IGNORE skips the critical,
                            // dodge, reduction and shield steps in ExplosionDamage.Update.
                            // EDT_PROTECT_IGNORE uses the received-damage rate instead of the
                            // protect rate.
                            return new ExplosionDamage(_b, _o, _c, _dv, _dg, _cri, ExplosionDamageType.EDT_NORMAL);
                        case 16:
                            return new ExplosionDamage(_b, _o, _c, _dv, _dg, _cri, ExplosionDamageType.EDT_STAT_IGNORE);
                        case 17:
                            return new ExplosionDamage(_b, _o, _c, _dv, _dg, _cri, ExplosionDamageType.EDT_PROTECT_IGNORE);
                        case 18:
                            return new ExplosionHeal(_b, _o, _c, _dv, _dg, _cri);
                        case 19:
                            return new Revival(_b, _o, _c, _dv, _dg, _cri);  
                        case 20:
                            return new CountGuard(_b, _o, _c, _dv, _dg, _cri);  
                        case 21:
                            return new WoundedAdd(_b, _o, _c, _dv, _dg, _cri);  
                        case 22:
                            return new DiedAdd(_b, _o, _c, _dv, _dg, _cri);  
                        case 23:
                            return new EnemyHealthDamage(_b, _o, _c, _dv, _dg, _cri);  
                        case 24:
                            return new CreatorUseTypeCancel(_b, _o, _c, _dv, _dg, _cri);  
                        case 25:
                            return new OtherDiedAdd(_b, _o, _c, _dv, _dg, _cri);  
                        case 26:
                            return new DuelAdd(_b, _o, _c, _dv, _dg, _cri);  
                        case 27:
                            return new EnergyGuard(_b, _o, _c, _dv, _dg, _cri);  
                        case 28:
                            return new DodgeReduceDamage(_b, _o, _c, _dv, _dg, _cri);                          
                        case 29:
                            return new NormalAttackAdd(_b, _o, _c, _dv, _dg, _cri);                          
                    }
                }
            }
            // Reached for a null key or for a name missing from the table.
            return null;
        }
    }
