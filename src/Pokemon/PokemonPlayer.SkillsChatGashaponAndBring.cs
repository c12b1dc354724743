/*
 * Implements a set of player actions: sorting the pokemon list, learning skills, chat, gashapon
 * draws, the pokemon exchange shop, item use, carried items, VIP gift packs and hunting. Each
 * public method follows the same path: look the request up in GameTables and the player's own
 * state, log and return null or false on the first failed check, then change state, spend the
 * cost, advance quest counters and persist through the Update* calls with a true flag. Because
 * spending comes after validation in most methods, a rejected request leaves inventory untouched.
 * Several methods share `_questProgress`, `_pms`, `_team` and `Ext.gashapon`, and must call
 * `Update()` on a changed pokemon before `UpdatePms(true)`.
 */
using EasyGame;
using Pokemon.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pokemon
{
    /// <summary>
    /// 玩家类,用于描述玩家数据.
    /// </summary>
    public partial class PokemonPlayer : Game.Player
    {
        #region method Data

        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="sortType"></param>
        /// <returns></returns>
        public List<PmInfoData> SortPokemonsBy(SortType sortType)
        {
            // Numbering starts at 1 because slot 0 is reserved for pokemons placed in the team
            // grid; every other pokemon gets the next free number in the new sort order.
            int gridIndex = 1;

            // Read once so the battle-power recalculation below uses the same VIP level for every
            // pokemon.
            int vipLevel = VipBenifit.level;

            // `units` is the same list object as `_pms`, not a copy, so each `Sort` below reorders
            // the player's stored list in place.
            List<PmInfo> units = _pms;
            TeamConfig team = _team;

            switch (sortType)
            {
                // Descending by level: the comparator returns r minus l, so for l.lv=10 and
                // r.lv=20 it returns 10 and r is placed first.
                case SortType.Lv: //等级
                    units.Sort((PmInfo l, PmInfo r) =>
                    {
                        return r.Data.lv - l.Data.lv;
                    });
                    break;
                // Battle power is recomputed for every pokemon before sorting, so the order
                // reflects current team roles, titles, badges, artifacts, VIP level and guild
                // science rather than stale values.
                case SortType.BattlePower: //宝可梦战力
                    {
                        // Guild science stays null unless the player is in a guild and is found as
                        // a member; CalcuBattleCount then receives null for it.
                        GuildScience science = null;
                        if (Guild != null)
                        {
                            GuildMember member = Pokemon.Guild.FindMember(Key);
                            if (member != null)
                            {
                                science = Guild.GetMemberGuildScience(member);
                            }
                        }
                        // The last argument falls back to honor level 1 when the player has no gym
                        // info.
                        units.ForEach(e => e.CalcuBattleCount(0,0,team.roles, team.titles, team.badges, vipLevel, team, null, science, team.artifacts, _battleProgress.gymInfo != null ? _battleProgress.gymInfo.info.honorLevel : 1));
                        // Descending by the freshly computed battleCount, using the same r-minus-l
                        // pattern as the level sort.
                        units.Sort((PmInfo l, PmInfo r) =>
                            {
                                return r.battleCount - l.battleCount;
                            });
                    }
                    break;
                // Ascending by species type, so lower type numbers come first, unlike the other
                // three sorts.
                case SortType.Idx: //图鉴
                    units.Sort((PmInfo l, PmInfo r) =>
                    {
                        return l.Data.type - r.Data.type;
                    });
                    break;
                // Descending by the quality of the species, looked up in the table on every
                // comparison.
                case SortType.Quality: //品质
                    units.Sort((PmInfo l, PmInfo r) =>
                    {
                        // `GetPmClassData` is called twice per comparison, so the cost grows with
                        // the sort's comparison count.
                        return GameTables.GetPmClassData(r.Data.type).quality - GameTables.GetPmClassData(l.Data.type).quality;
                    });
                    break;
            }
            // Renumbers slots after sorting. Example: sorted [A, B, C] with only B in `gridConfig`
            // gives A=1, B=0, C=2.
            for (int i = 0, l = units.Count; i < l; i++)
            {
                // A pokemon counts as in the grid when any `gridConfig` entry has its id.
                if (team.gridConfig.FirstOrDefault(e => e.id == units[i].Data.id) != null)
                    units[i].Data.slot = 0;
                else
                {
                    // The post-increment hands out 1, 2, 3 … only to pokemons outside the grid, so
                    // grid members leave no gaps in the numbering.
                    units[i].Data.slot = gridIndex++;
                    units[i].Info.slot = units[i].Data.slot;
                }
            }
            // 保存转换到数据库
            UpdatePms(true);
            // 发送
            return units.Select(e => e.Info).ToList();
        }
        /// <summary>
        /// 头像修改
        /// </summary>
        /// <param name="icon"></param>
        public void SetIcon(string icon)
        {
            // The icon string is stored as given, without any check, and the player info is saved
            // straight away.
            Info.icon = icon;
            UpdatePlayerInfo();
        }
        /// <summary>
        /// 学习指定技能
        /// </summary>
        /// <param name="pmId">宝可梦id</param>
        /// <param name="replacedSkillSlot">替换技能栏位</param>
        /// <param name="skillID">技能id</param>
        /// <returns></returns>
        public bool MasterSkill(int pmID, int replacedSkillSlot, int skillID)
        {
            // Checks run in this order: pokemon owned, slot in range, skill not already known,
            // skill exists, species data exists, skill unlocked. The first failure returns false
            // with nothing changed.
            PmInfo daldedor = GetElfById(pmID);
            if (daldedor == null)
            {
                Log.Warning("MasterSkill:has no pm,id:{0}", pmID);
                return false;
            }
            PetData elf = daldedor.Data;
            // The slot must index the pokemon's existing skills array; this method never grows the
            // array.
            if (replacedSkillSlot < 0 || replacedSkillSlot >= elf.skills.Length)
            {
                Log.Warning("MasterSkill:invalid replacedSkillSlot:{0}", replacedSkillSlot);
                return false;
            }
            // 该技能是否已经习得
            int index = elf.skills.IndexOf(skillID);
            // A skill already in any slot is rejected, so this path cannot give a pokemon the same
            // skill twice.
            if (index != -1)
            {
                Log.Warning("MasterSkill:repeated skill:{0},slot:{1}", skillID, index);
                return false;
            }
            table_宝可梦技能 skillData = GameTables.GetSkillClassData(skillID);
            if (skillData == null)
            {
                Log.Warning("MasterSkill:there is no such skill:{0}", skillID);
                return false;
            }
            table_宝可梦 data = GameTables.GetPmClassData(elf.type);
            if (data == null)
            {
                // Missing species data is logged as an error rather than a warning, because the
                // pokemon exists but its table row does not.
                Log.Error("MasterSkill:no such pm data any more:{0}", elf.type);
                return false;
            }
            // In `parsedSkill` each Item pairs a skill id (`type`) with the intimacy level needed
            // to learn it (`count`).
            List<Item> list1 = data.parsedSkill;
            // 检查是否可以立刻习得该技能
            if (!elf.giftSkill.Contains(skillID))
            {
                // Skills in `giftSkill` skip this block entirely: they need neither a
                // `parsedSkill` entry nor enough intimacy.
                Item cfg = list1.FirstOrDefault(e => e.type == skillID);
                if (cfg == null)
                {
                    Log.Warning("MasterSkill:no such skill:{0} in list:{1}", skillID, data.skill);
                    return false;
                }
                // Example: a `parsedSkill` entry with count 5 and an intimacyLv of 4 is rejected;
                // an intimacyLv of 5 or more passes.
                if (elf.intimacyLv < cfg.count)
                {
                    Log.Warning("MasterSkill:can not use this skill yet,skill:{0},{1},lovelevel:{2}", cfg.type, cfg.count, elf.intimacyLv);
                    return false;
                }
            }
            // The skill previously in this slot is simply overwritten, with no refund or record.
            elf.skills[replacedSkillSlot] = skillID;

            // `Update()` is called after every change to `Data` in this file, before `UpdatePms`
            // persists the list.
            daldedor.Update();

            QuestProgress progress = _questProgress;
            // The total counter and the d- and w-prefixed learn counters all rise by one for each
            // learned skill.
            progress.learnSkill++;
            progress.dLearnSkill++;
            progress.wLearnSkill++;
            // Quest state for this category is refreshed before the progress is written, so the
            // saved progress includes the new counts.
            UpdateQuestProgress(QuestCategory.未领取);

            //写入数据库
            UpdateQuestProgress(true);
            UpdatePms(true);
            return true;
        }
        /// <summary>
        /// 使用技能书学习
        /// </summary>
        /// <param name="pmId">宝可梦id</param>
        /// <param name="replacedSkillSlot">替换技能栏位</param>
        /// <param name="skillBookID">技能书id</param>
        /// <returns></returns>
        public bool UseSkillBook(int pmID, int replacedSkillSlot, int skillBookID)
        {
            // Same checks as MasterSkill on pokemon and slot, then book-specific ones: the player
            // owns the book, it is a TrainerBooks item, and the species may learn its skill. No
            // intimacy check applies here.
            PmInfo daldedor = GetElfById(pmID);
            if (daldedor == null)
            {
                Log.Warning("UseSkillBook:has no pm,id:{0}", pmID);
                return false;
            }
            PetData elf = daldedor.Data;

            if (replacedSkillSlot < 0 || replacedSkillSlot >= elf.skills.Length)
            {
                Log.Warning("UseSkillBook:invalid replacedSkillSlot:{0}", replacedSkillSlot);
                return false;
            }
            table_宝可梦 data = GameTables.GetPmClassData(elf.type);
            if (data == null)
            {
                Log.Error("UseSkillBook:no such pm data any more:{0}",elf.type);
                return false;
            }
            // A null `parsedLearnSkill` means the species cannot learn any skill from a book.
            if (data.parsedLearnSkill == null)
            {
                Log.Warning("UseSkillBook:daldedor:{0} can learn none skill", data.id);
                return false;
            }
            // Inventory is checked before the item table, so a player without the book never
            // reaches the table lookups.
            if (!CheckItem(skillBookID, 1))
            {
                Log.Warning("UseSkillBook:has none skill book:{0}", skillBookID);
                return false;
            }
            table_道具 skillBook = GameTables.GetItemClassData(skillBookID);
            if (skillBook == null)
            {
                Log.Warning("UseSkillBook:no such item data:{0} to learn skill", skillBookID);
                return false;
            }
            // Only TrainerBooks items can teach a skill; any other item type is rejected.
            if (skillBook.type != (int)ItemType.TrainerBooks)
            {
                Log.Warning("UseSkillBook:not item to learn skill,id:{0},type:{1}", skillBook.id, skillBook.type);
                return false;
            }
            // `number1` holds the id of the skill the book teaches; zero means the book teaches
            // nothing.
            if (skillBook.number1 == 0)
            {
                Log.Error("UseSkillBook:skill book:{0} for none skill", skillBook.type);
                return false;
            }
            table_宝可梦技能 skill = GameTables.GetSkillClassData(skillBook.number1);
            if (skill == null)
            {
                Log.Error("UseSkillBook:skill book:{0} point to a not exist skill:{1}", skillBook.id, skillBook.number1);
                return false;
            }
            // The species' learnable list decides whether the book works; `giftSkill` plays no
            // part here.
            if (!data.parsedLearnSkill.Contains(skill.id))
            {
                Log.Warning("UseSkillBook:daldedor:{0} can not learn skill:{1}", data.id, skill.id);
                return false;
            }
            // 该技能是否已经习得
            int index = elf.skills.IndexOf(skill.id);
            if (index != -1)
            {
                Log.Warning("UseSkillBook:repeated skill:{0},slot:{1}", skill.id, index);
                return false;
            }

            // Overwrites the chosen slot just as MasterSkill does.
            elf.skills[replacedSkillSlot] = skill.id;
            daldedor.Update();

            QuestProgress progress = _questProgress;
            progress.learnSkill++;
            progress.dLearnSkill++;
            progress.wLearnSkill++;
            UpdateQuestProgress(QuestCategory.未领取);
            //消耗技能书
            SpendItem(skillBookID, 1, "学习技能", OperationType.学习技能, MakeGet(skill.id, 1));

            // The book was spent just above, and only after every check passed and the skill was
            // written, so a rejected request costs nothing.
            UpdatePms(true);
            UpdateQuestProgress(true);
            return true;
        }
        /// <summary>
        /// 技能显示设置(战斗时候的技能排序)
        /// </summary>
        /// <param name="pmId"></param>
        /// <param name="slot"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public bool SetSkillSetting(int pmId, int slot, int sort)
        {
            // Records how a skill slot is ordered in battle; the `sort` value itself is stored
            // without any range check.
            PmInfo daldedor = GetElfById(pmId);
            if (daldedor == null)
            {
                Log.Warning("SetSkillSetting:has no pm,id:{0}", pmId);
                return false;
            }
            PetData elf = daldedor.Data;
            // Settings are keyed by slot, and the slot must index the skills array.
            if (slot < 0 || slot >= elf.skills.Length)
            {
                Log.Warning("SetSkillSetting:invalid slot:{0}", slot);
                return false;
            }
            List<SkillSetting> battleSkill = elf.skillSettings;
            // At most one setting per slot is kept through this method: an existing entry is
            // updated, otherwise a new one is appended.
            SkillSetting setting = battleSkill.FirstOrDefault(s => s.slot == slot);
            if (setting == null)
            {
                setting = new SkillSetting(slot, sort);
                battleSkill.Add(setting);
            }
            else
            {
                setting.sort = sort;
            }
            daldedor.Update();
            UpdatePms(true);
            return true;
        }
         
        #endregion

        #region method Chat

        /// <summary>
        /// True exactly when cross-server storage is configured; SendBibi checks the same condition
        /// directly.
        /// </summary>
        public bool isCrossServer
        {
            get
            {
                if (Game.VeldaTec.CrossServerDataStorage != null)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Drops the message silently, with no error to the caller, when the player is below the
        /// chat level, still muted, or uses a mute word.
        /// </summary>
        public void SendBibi(int channel, string content)
        {
            if (Info.level < GameTables.Constant.Chatbox)
                return;
            // An expired mute is lifted here, and the message then goes on to the word checks
            // instead of being dropped.
            if (_playerMutes.ContainsKey(Key))
            {
                DateTime now = DateTime.Now;
                Game.BanData data = _playerMutes[Key];
                // A release time still in the future means the mute holds, so the message is
                // discarded.
                if (data.releaseTime > now)
                    return;
                ReleaseMute(Key.sid, Key.pid);
            }

            // A positive id means the content hit a mute word; the sender is muted with that id
            // and nothing is sent.
            int wid = CheckMuteWords(content);
            if (wid > 0)
            {
                Mute(Key.sid, Key.pid, wid, "禁言词");
                return;
            }
            // Words that do not trigger a mute are masked with '*' before the message is built.
            content = GameTables.WordFilter.StringFilter(content, '*');

            // The channel number is stored as the message id, and the sender's player info travels
            // with the message.
            var item = new Message()
            {
                id = channel,
                sender = Info,
                content = content,
                time = DateTime.Now,
            };
            // 跨服缓存
            AddCacheMessageCrossServer(item);

            // The cross-server cache call just above runs in both cases; the local cache and the
            // multicast to every player in `_players` happen only without cross-server storage.
            if (Game.VeldaTec.CrossServerDataStorage == null)
            {
                AddCacheMessage(item);
                IGameNotifyProxy.OnMessage(Backend.User.Multicast(_players.Values.Select(p =>p.ID).ToList()), channel, item);
            }
        }
        #endregion

        #region method Gashapon

        /// <summary>
        /// 超级扭蛋
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public GashaponRet SuperGashapon(int index)
        {
            // Opens one chosen position of gashapon id 6. Each position in `info.pmids` starts at
            // 0 and becomes non-zero once opened.
            DateTime nowTime = DateTime.Now;
            int id = 6;
            // The player's record for id 6 must already exist in `Ext.gashapon`; this method does
            // not create it.
            GashaponInfo info = Ext.gashapon.FirstOrDefault(e => e.id == id);
            if (info == null)
            {
                Log.Error("Gashapon:no info for id:{0}", id);
                return null;
            }
            TGashapon gashapon = GameTables.GetGashaponClassData(id);
            if (gashapon == null)
            {
                Log.Error("Gashapon:no data for id:{0}", id);
                return null;
            }
            Item fee = null;
            fee= new Item() { type = gashapon.costItemType, count = gashapon.costItemCount };
            // Cost is checked before the index, so a player short of items is rejected even for an
            // invalid index.
            if (!CheckAnything(fee.type, fee.count))
            {
                Log.Error("没有足够的道具");
                return null;
            }
            // `index` must fall inside the current `pmids` list, which must not be null.
            if (info.pmids == null || index < 0 || index >= info.pmids.Count)
            {
                Log.Warning("SuperGashapon:invalid index:{0}", index);
                return null;
            }
            // A non-zero entry means this position is already opened, so it cannot be drawn again.
            if (info.pmids[index] != 0)
            {
                Log.Warning("该位置扭蛋已经打开");
                return null;
            }
            // `info` is passed by ref together with the chosen index; a null result aborts before
            // anything is spent.
            Item reward = GameTables.SuperGashapon(ref info, gashapon, index, rand);
            if(reward == null)
            {
                Log.Error("超级扭蛋过程出错");
                return null;
            }
            // The operation type is the super gashapon base value plus the gashapon id, and "400"
            // plus the id is passed as a string code.
            SpendAnything(fee.type, fee.count, gashapon.data.name, "400" + gashapon.id, gashapon.count, (OperationType)((int)OperationType.超级扭蛋 + gashapon.id), MakeGet(reward));
            info.time = nowTime;
            GashaponRet ret = new GashaponRet();

            //重新new一个gashaponinfo,对象地址无法更改，如果不是new实例数据库将不会修改
            GashaponInfo ginfo = new GashaponInfo();
            // The copy is taken before the quality check below, so the returned info still shows
            // the pokemon just opened even if the stored entry is cleared.
            ginfo.id = info.id;
            ginfo.count = info.count;
            ginfo.time = info.time;
            ginfo.pmids = new List<int>();
            for (int i = 0; i < info.pmids.Count;i++ )
            {
                ginfo.pmids.Add( info.pmids[i]);
            }
            GetReward(ref ret, reward, gashapon.data.name);
            ret.price = fee;
            ret.gashaponInfo = ginfo;
            // If the opened position holds a quality 6 pokemon, the stored entry is reset to 0 so
            // that position can be opened again; the returned copy keeps the pokemon id.
            if (info.pmids[index] != 0)
            {
                table_宝可梦 pmid1 = GameTables.GetPmClassData(info.pmids[index]);
                if (pmid1.quality == 6)
                {
                    info.pmids[index] = 0;
                }
            }
            UpdateExts(true);
            return ret;
        }
        /// <summary>
        /// 扭蛋 普通(基础(3个))，高级(回归(5个))，远古(生物(7个))
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GashaponRet Gashapon(int id)
        {
            // First decides whether this draw is free or costs `fee`, with an optional substitute
            // cost, then settles payment, rolls rewards, advances counters and persists.
            DateTime nowTime = DateTime.Now;
            GashaponInfo info = Ext.gashapon.FirstOrDefault(e => e.id == id);
            if (info == null)
            {
                Log.Error("Gashapon:no info for id:{0}", id);
                return null;
            }
            TGashapon gashapon = GameTables.GetGashaponClassData(id);
            if (gashapon == null)
            {
                Log.Error("Gashapon:no data for id:{0}", id);
                return null;
            }

            Item fee = null;
            Item sub = null;
            // With a free interval, a draw is charged while fewer than `freeInterval` seconds have
            // passed since `info.time`. Example: freeInterval 600 and a last free draw 300 s ago
            // is charged; 700 s ago is free.
            if (gashapon.freeInterval > 0)
            {
                // 初始倒计时
                if (gashapon.reset == 0)
                {
                    // When reset is 0, every draw after the interval has elapsed is free, and
                    // `remainCount` is not consulted.
                    if ((nowTime - info.time).TotalSeconds < gashapon.freeInterval)
                    {
                        fee = new Item() { type = gashapon.costItemType, count = gashapon.costItemCount };
                        if (gashapon.substitute != null)
                            sub = new Item() { type = gashapon.substitute.type, count = gashapon.substitute.count };
                    }
                } // 允许重新倒计时
                else 
                {
                    // 免费期间
                    if ((nowTime - info.time).TotalSeconds < gashapon.freeInterval)
                    {
                        fee = new Item() { type = gashapon.costItemType, count = gashapon.costItemCount };
                        if (gashapon.substitute != null)
                            sub = new Item() { type = gashapon.substitute.type, count = gashapon.substitute.count };
                    } 
                    else
                    {
                        // With reset set and the interval elapsed, free draws come out of
                        // `remainCount`; once it reaches 0, draws are charged again.
                        if (!(info.remainCount > 0))
                        {

                            fee = new Item() { type = gashapon.costItemType, count = gashapon.costItemCount };
                            if (gashapon.substitute != null)
                                sub = new Item() { type = gashapon.substitute.type, count = gashapon.substitute.count };
                        }
                        else
                        {
                            info.remainCount--;
                        }
                    }
                }

            } 
            else
            {
                // Without a free interval, reset 0 means every draw is charged; otherwise only
                // `remainCount` decides.
                if (gashapon.reset == 0)
                {
                    fee = new Item() { type = gashapon.costItemType, count = gashapon.costItemCount };
                    if (gashapon.substitute != null)
                        sub = new Item() { type = gashapon.substitute.type, count = gashapon.substitute.count };
                } 
                else
                {
                    // 免费期间
                    if (!(info.remainCount > 0))
                    {
                        fee = new Item() { type = gashapon.costItemType, count = gashapon.costItemCount };
                        if (gashapon.substitute != null)
                            sub = new Item() { type = gashapon.substitute.type, count = gashapon.substitute.count };
                    }
                    else
                    {
                        info.remainCount--;
                    }
                }
            }
            // Payment rule: if a substitute exists and the player has enough of it, the substitute
            // becomes the fee. Otherwise the normal fee must be affordable, and a free draw
            // restarts the timer.
            bool isSubFee = false;
            if (sub != null)
            {
                // When the substitute is not affordable, a charged draw falls back to the normal
                // fee check.
                if (!CheckAnything(sub.type, sub.count))
                {
                    if (fee != null)
                    {
                        if (!CheckAnything(fee.type, fee.count))
                        {
                            Log.Error("Gashapon:not enough price:{0};{1} for id:{2},remain:{3},time:{4},sid:{5},pid:{6} now:{7}",
                                              fee.type, fee.count, id, info.remainCount, info.time, Key.sid, Key.pid, nowTime);
                            return null;
                        }
                    }
                    else
                    {
                        // A free draw with an unaffordable substitute resets `info.time`,
                        // restarting the free interval from now.
                        info.time = nowTime;
                    }
                }
                else
                {
                    isSubFee = true;
                    fee = new Item() { type = gashapon.substitute.type, count = gashapon.substitute.count };
                }
            }
            else
            {
                // A free draw without a substitute also resets the timer. This includes draws paid
                // out of `remainCount`, which leave `fee` null.
                if (fee == null)
                    info.time = nowTime;
                else
                {
                    if (!CheckAnything(fee.type, fee.count))
                    {
                        Log.Error("道具不足:type:{0} count:{3} sid:{1} pid:{2}", fee.type, Key.sid, Key.pid, fee.count);
                        return null;
                    }
                }
            }
            // Rewards are rolled from the table using the player's `info` and random source.
            List<Item> reward = GameTables.Gashapon(info, gashapon, rand);

            // 额外赠送累计达人礼包
            if (gashapon.gaGift != null)
            {
                // The gift items are added to every draw of this gashapon, whether free or
                // charged.
                reward.AddRange(gashapon.gaGift);
            }
            
            GashaponRet ret = new GashaponRet();
            GetReward(ref ret, reward, gashapon.data.name);

            //奇葩蛋十蛋达人 累计计数 领取
            if (HasActivity(Key.sid, ActivityType.kpd))
            {
                // During the kpd activity each draw of gashapon 3 adds one to the ten-draw
                // counter, which is also returned in `tenGetGift`.
                if (id == 3)
                {
                    _activityInfo.eventInfo.tdecennium.number++;
                    UpdateEventInfo(true);
                }
            }
            if (HasActivity(Key.sid, ActivityType.sevendays))
                UpdateSevendaysRewardProgress(SevendaysType.抽卡, gashapon.count);

            // Nothing is spent for a free draw; `fee` may hold the substitute here, and the
            // operation type is offset by the gashapon id.
            if (fee != null)
            {
                SpendAnything(fee.type, fee.count, gashapon.data.name, "400" + gashapon.id, gashapon.count, OperationType.开扭蛋协议 + gashapon.id, MakeGet(reward));
            }
            //使用次数

            info.count += gashapon.count;
            // Usage, daily and weekly counters rise by `gashapon.count`, the draws per pull, for
            // free draws too.
            QuestProgress progress = _questProgress;
            progress.dailyGashapon += gashapon.count;
            progress.wGashapon += gashapon.count;
            // Gashapon 2 and 3 also feed the beast quest counter, but only in a task week whose
            // `taskWeek` is 1.
            if (id == 2 || id == 3)
            {
                BeastTaskInfo ti = Game.BeastTask.GetBeastTaskInfo(Key.sid);
                if (ti.taskWeek == 1)
                {
                    _beastQuestProgress.bGashaponCount += gashapon.count;
                    UpdateBeastQuestProgress(true);
                    UpdateBeastProgress(1, 1);
                }
            }
            UpdateQuestProgress(QuestCategory.调查奇怪的扭蛋机);
            UpdateQuestProgress(QuestCategory.超级挑战);
            UpdateQuestProgress(QuestCategory.未领取);
            
            UpdateExts(true);
            UpdateQuestProgress(true);

            // Each pokemon in the result is passed to GetHighQualityPet with the player's and the
            // pokemon's names.
            if (ret.pokemons.Count != 0)
            {
                for (int i = 0, l = ret.pokemons.Count; i < l; i++)
                {
                    // Indexes the table directly by species type, so a missing type would throw
                    // here.
                    table_宝可梦 s = GameTables.TElfTbl[ret.pokemons[i].type];
                    GetHighQualityPet(SystemNoticeType.ospm, s.id, s, new string[] { Info.name, s.name });
                }
            }

            // The returned price is what was actually charged: the substitute, the normal fee, or
            // null for a free draw.
            if (isSubFee)
                ret.price = sub;
            else
                ret.price = fee;
            // Unlike SuperGashapon, the live `info` object is returned, not a copy.
            ret.gashaponInfo = info;
            ret.tenGetGift = _activityInfo.eventInfo.tdecennium;
            return ret;
        }

        #endregion

        #region method HallofFame

        /// <summary>
        /// 神兽商店兑换
        /// </summary>
        /// <param name="id">TRedElfShop id</param>
        /// <returns></returns>
        public PmInfoData ExchangePokemon(int id)
        {
            // Every failure returns null without logging.
            TRedElfShop shopInfo = GameTables.GetTRedElfShop(id);
            if (shopInfo == null)
            {
                return null;
            }
            if (!CheckItem(shopInfo.price))
            {
                return null;
            }
            table_宝可梦 pmData = GameTables.GetPmClassData(shopInfo.goods);
            if (pmData == null)
            {
                return null;
            }
            // The price is spent before the bag space check, so with a full bag the pokemon is
            // sent by mail and the method returns null.
            SpendItem(shopInfo.price, "神兽商店兑换消耗", OperationType.神兽商店兑换消耗, MakeGet(shopInfo.goods,1));//扣除费用
            // Room exists only while the pokemon count is below ElfBagMaxCount.
            if (_pms.Count < GameTables.Constant.ElfBagMaxCount)
            {
                PmInfo pm = AddPet(shopInfo.goods, 0, Convert.ToString(OperationType.神兽商店兑换获得), false, true);
                GetHighQualityPet(SystemNoticeType.othpm, pmData.id, pmData, new string[]{Info.name,pmData.name});
                return pm.Info;
            }
            else
            {
                // The mail attachment string has the form "goods;1", one pokemon of the shop's
                // goods id.
                SendMail("[System]", "神兽商店", "背包已满，请及时清理您的背包", shopInfo.goods + ";" + 1, true);
                return null;
            }
        }
        /// <summary>
        /// 道具使用
        /// </summary>
        /// <param name="id"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public GetMailItemRet UseItem(int id, int count)
        {
            // Rejects counts below 1 before touching the inventory.
            if (count < 1)
            {
                Log.Warning("UseItem:count:{0} should gt 0", count);
                return null;
            }
            if (!CheckItem(id, count))
            {
                Log.Warning("UseItem:not enough:{0},{1}", id, count);
                return null;
            }
            table_道具 itemData = GameTables.GetItemClassData(id);
            if (itemData == null)
            {
                Log.Warning("UseItem:no such item:{0} any more", id);
                return null;
            }
            // Only ManDatory items can be used; anything else returns null without logging.
            if (itemData.type != (int)ItemType.ManDatory) return null;//掉落道具
            List<Item> reward = new List<Item>();
            // Fixed contents are scaled by count. Example: one entry of type 100 count 5, used 3
            // times, gives 15 of type 100.
            if (itemData.getItems != null && itemData.getItems.Count != 0)
            {
                for (int i = 0, l = itemData.getItems.Count; i < l; i++)
                {
                    Item itemInfo = itemData.getItems[i];
                    reward.Add(new Item(itemInfo.type, itemInfo.count * count));
                }
            }
            else if (itemData.loots != null && itemData.loots.Count != 0)
            {
                // Otherwise loot is rolled once per item used, so each copy gets an independent
                // roll.
                for (int i = 0; i < count; i++)
                {
                    List<Item> items = GameTables.GetItemLootItems(itemData.loots, rand);
                    if (items != null && items.Count != 0)
                        reward.AddRange(items);
                }
            }

            // The items are spent even when no reward came out.
            SpendItem(id, count, "使用道具", OperationType.使用道具, MakeGet(reward));
            GetMailItemRet ret = new GetMailItemRet();
            // Rewards are merged by type before granting. Example: (7,2), (7,3), (9,1) become
            // (7,5) and (9,1).
            reward = reward.GroupBy(e => e.type).Select(g => new Item(g.Key, g.Sum(i => i.count))).ToList();
            GetReward(ref ret, reward, "使用道具");
            return ret;
        }

        #endregion

        #region method Bring

        /// <summary>
        /// 携带品装备
        /// </summary>
        /// <param name="id"></param>
        /// <param name="slot"></param>
        /// <param name="equip"></param>
        /// <returns></returns>
        public bool EquipBring(int id, int slot, int equip)
        {
            // Slots 0 to 3 are accepted, and each slot also needs a table row giving its unlock
            // level and allowed carried-item type.
            if (slot < 0 || slot > 3)
            {
                Log.Error("EquipBring:invalid slot:{0}", slot);
                return false;
            }
            table_宝可梦携带品格子 slotData = GameTables.GetBringSlotClassData(slot);
            if (slotData == null)
            {
                Log.Error("EquipBring:no slot data for:{0}", slot);
                return false;
            }
            // The player must own at least one of the carried item.
            if (!CheckBring(equip, 1))
            {
                Log.Warning("EquipBring:not any more bring item:{0}", equip);
                return false;
            }
            PmInfo daldedor = GetElfById(id);
            if (daldedor == null)
            {
                Log.Error("EquipBring:no daldedor:{0}", id);
                return false;
            }
            PetData elf = daldedor.Data;
            // The pokemon's level must reach the slot's unlock level.
            if (elf.lv < slotData.unlockElfLevel)
            {
                Log.Warning("EquipBring:daldedor level:{0}/{1}", elf.lv, slotData.unlockElfLevel);
                return false;
            }

            table_宝可梦携带品 bringData = GameTables.GetBringClassData(equip);
            if (bringData == null)
            {
                Log.Error("EquipBring:no bring data:{0}", equip);
                return false;
            }
            // The carried item's type must equal the type the slot accepts.
            if (bringData.type != slotData.bringType)
            {
                Log.Error("EquipBring:type mismatch:{0} vs {1}", bringData.type, slotData.bringType);
                return false;
            }

            //卸下携带品
            if (elf.equip[slot] != 0)
            {
                // Any item already in the slot goes back to the inventory before the new one is
                // spent, so a swap loses nothing.
                AddBring(elf.equip[slot], 1, "替换携带品");
            }
            //消耗携带品
            SpendBring(equip, 1, "装备携带品");
            //装备带来的属性变化
            elf.equip[slot] = equip;
            // Fight value is recalculated only for helper pokemons, after their helper stats are
            // refreshed, or for pokemons with slot 0, which SortPokemonsBy gives to team grid
            // members.
            daldedor.Update();
            UpdatePms(true);
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats();
                UpdateFightValue();
            }
            else if (elf.slot == 0)
                UpdateFightValue();
            UpdateQuestProgress(QuestCategory.未领取);
            return true;
        }
        /// <summary>
        /// 卸下携带品
        /// </summary>
        /// <param name="id"></param>
        /// <param name="slot"></param>
        public void UnequipBring(int id, int slot)
        {
            // Returns nothing, so the caller cannot tell a rejected request from a success;
            // failures are only logged.
            if (slot < 0 || slot > 3)
            {
                Log.Error("UnequipBring:invalid slot:{0}", slot);
                return;
            }
            PmInfo daldedor = GetElfById(id);
            if (daldedor == null)
            {
                Log.Error("UnequipBring:no daldedor:{0}", id);
                return;
            }
            PetData elf = daldedor.Data;
            // An equip value of 0 marks an empty slot, and unequipping an empty slot is rejected.
            if (elf.equip[slot] == 0)
            {
                Log.Error("UnequipBring:unequiped,id:{0},slot:{1}", id, slot);
                return;
            }
            //卸下携带品
            AddBring(elf.equip[slot], 1, "卸下携带品");
            // The item was returned to the inventory on the line above before the slot is cleared.
            elf.equip[slot] = 0;
            daldedor.Update();
            UpdatePms(true);
            // Fight value is refreshed under the same conditions as in EquipBring.
            if (_team.helps.Contains(id))
            {
                UpdateHelpPokemonStats();
                UpdateFightValue();
            }
            else if(elf.slot == 0)
                UpdateFightValue();
        }
        /// <summary>
        /// 升级携带品
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public UpgradeBringRet UpgradeBring(int id, int type)
        {
            // CheckBring returns the player's stack of this carried item, or null when there is
            // none.
            Item source = CheckBring(id);
            if (source == null)
            {
                Log.Warning("UpgradeBring:none item:{0}", id);
                return null;
            }
            table_宝可梦携带品 data = GameTables.GetBringClassData(id);
            if (data == null)
            {
                Log.Error("UpgradeBring:no bring data:{0}", id);
                return null;
            }
            // An `upItems` of 0 marks the top level, which cannot be upgraded.
            if (data.upItems == 0)
            {
                Log.Warning("UpgradeBring:full level:{0}", id);
                return null;
            }
            table_宝可梦携带品 data1 = GameTables.GetBringClassData(data.upItems);
            if (data1 == null)
            {
                Log.Error("UpgradeBring:no upgrade bring data:{0}", data.upItems);
                return null;
            }

            // Type 0 upgrades once; type 1 upgrades as often as the stack allows. Example: bringUp
            // 3 and a stack of 10 gives upCount 3, use 9 and 1 left over.
            int remianCount = source.count, use = 0, upCount = 0;
            if (type == 0)
            {
                upCount = 1;
                use = GameTables.Constant.bringUp;
            }
            else if (type == 1)
            {
                upCount = remianCount / GameTables.Constant.bringUp;
                use = GameTables.Constant.bringUp * upCount;
            }
            else
            {
                Log.Error("UpgradeBring:invalid type:{0}", type);
                return null;
            }

            // `use` of 0 or less catches type 1 when the stack is smaller than bringUp, because
            // upCount is then 0.
            if (remianCount < use || use <= 0)
            {
                Log.Warning("UpgradeBring:system error or not enough remain count:{0} for type:{1}", remianCount, type);
                return null;
            }
            //消耗
            SpendBring(id, use,"升级消耗携带品");
            AddBring(data.upItems, upCount,"升级获得携带品");

            UpgradeBringRet ret = new UpgradeBringRet();
            // The remaining source count is worked out from the count read earlier, not looked up
            // again after spending.
            ret.source = new Item() { type = id, count = (remianCount - use) };
            ret.target = CheckBring(data.upItems);

            QuestProgress progress = _questProgress;
            // Quest counters rise by the number of upgrades made, not by the number of items used.
            progress.dailyBringLv += upCount;
            progress.bringLv += upCount;
            progress.wBringLv += upCount;
            UpdateQuestProgress(QuestCategory.调查奇怪的扭蛋机);
            UpdateQuestProgress(QuestCategory.超级挑战);
            UpdateQuestProgress(QuestCategory.未领取);
            UpdateQuestProgress(true);
            return ret;
        }
        /// <summary>
        /// 一键升级充带品
        /// </summary>
        /// <returns></returns>
        public List<Item> UpgradeBrings()
        {
            // The array is a snapshot because UpgradeBring changes `_equips` during the loop.
            Item[] temp = _equips.ToArray();
            for (int i = temp.Length - 1; i >= 0; i--)
            {
                Item e = temp[i];
                // Stacks below the upgrade threshold are skipped; every other stack is upgraded as
                // far as it goes with type 1.
                if (e.count < GameTables.Constant.bringUp) continue;
                // Each call persists quest progress on its own; the three categories are refreshed
                // once more below.
                UpgradeBring(e.type, 1);
            }
            UpdateQuestProgress(QuestCategory.调查奇怪的扭蛋机);
            UpdateQuestProgress(QuestCategory.超级挑战);
            UpdateQuestProgress(QuestCategory.未领取);
            // Returns the live `_equips` list after all upgrades.
            return _equips;
        }

        #endregion

        #region method Shop

        /// <summary>
        /// 购买 vip道具
        /// </summary>
        /// <param name="level"></param>
        public GetMailItemRet BuyVipItem(int level)
        {
            // Each VIP level's pack can be bought only once; bought levels are recorded in
            // `vipItems`.
            int index = _activityInfo.vipItems.IndexOf(level);
            if (index != -1)
            {
                return null;
            }
            table_vip设置 data = VipBenifit;
            // The level must be between 0 and the player's current VIP level.
            if (level < 0 || data.level < level)
            {
                return null;
            }
            table_vip设置 vip = GameTables.GetTVip(level);
            // A price of 0 or no parsed items means the level has no pack for sale.
            if (vip.price == 0 || vip.parsedVipItems == null)
            {
                return null;
            }
            if (!CheckGem(vip.price))
            {
                return null;
            }
            // Gems are spent, rewards granted, then the level is recorded and saved.
            SpendGem(vip.price, "购买vip礼包消耗", "850" + level, 1, OperationType.购买vip礼包, MakeGet(level, 1));
            GetMailItemRet ret = new GetMailItemRet();
            GetReward(ref ret, vip.parsedVipItems, "购买vip礼包获得");
            //记录兑换过
            _activityInfo.vipItems.Add(level);
            UpdateVipItems(true);
            return ret;
        }

        #endregion

        #region method Hunt

        /// <summary>
        /// 打开狩猎场(刷新)
        /// </summary>
        /// <returns></returns>
        public List<AllHuntData> OpenHunt()
        {
            // Returns the shared hunting ground data; no player state is read or changed.
            return Game.HuntingGround.AllData();
        }
        /// <summary>
        /// 开始狩猎
        /// </summary>
        /// <param name="id"></param>
        /// <param name="useSuccedaneum"></param>
        /// <returns></returns>
        public bool StartHunt(int id,bool useSuccedaneum)
        {
            // Works out the entry cost, checks and spends it, then records the hunt id and start
            // time on the player.
            DateTime nowTime = DateTime.Now;
            THunt hunt = GameTables.GetTHunt(id);
            if (hunt == null)
            {
                return false;
            }

            Item fee=null;
            if (useSuccedaneum)
            {
                string replace = hunt.data.replace;
                // A missing substitute throws ServiceException with code -3 instead of returning
                // false.
                if (string.IsNullOrEmpty(replace) || replace == "") throw new EasyGame.ServiceException(-3, "替代品不存在!");
                // The substitute string is read as "type;count": the first part is the item type
                // and the second the count.
                string[] tem = replace.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                fee = new Item(int.Parse(tem[0]), int.Parse(tem[1]));
            }
            else
            {
                // A non-zero coefficient scales the cost with player level. Example: cost 10,
                // level 20, coefficient 2 gives 50.
                if (hunt.coefficient == 0)
                    fee = new Item(hunt.data.costItemType, hunt.data.costItemCount);
                else
                    fee = new Item(hunt.data.costItemType, hunt.data.costItemCount + Info.level * hunt.coefficient);
            }
            if (!CheckAnything(fee.type, fee.count))
            {
                Log.Debug("进入狩猎场的物品不足!");
                return false;
            }
            if (HasActivity(Key.sid, ActivityType.sevendays))
                UpdateSevendaysRewardProgress(SevendaysType.enterHunt);
            // The operation type is the hunt base value plus the hunt id, and "320" plus the id is
            // passed as a string code.
            SpendAnything(fee.type, fee.count, "进入狩猎区", "320" + id, 1, (OperationType)((int)OperationType.进入狩猎场 + id), MakeGet(id, 1));

            // These fields are set only after the cost has been paid.
            huntId = id;
            huntStartTime = nowTime;
            QuestProgress progress = _questProgress;
            progress.enterHunt++;
            progress.wEnterHunt++;
            progress.dailyEnterHunt++;
            UpdateQuestProgress(QuestCategory.调查奇怪的扭蛋机);
            UpdateQuestProgress(QuestCategory.超级挑战);
            UpdateQuestProgress(QuestCategory.未领取);
            UpdateQuestProgress(true);
            return true;
        }

        #endregion
    }
}
