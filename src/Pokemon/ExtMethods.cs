/*
 * Static extension methods that turn delimited config strings into ints, doubles, items and
 * probability rewards, and convert backend storage records to and from in-game objects. The
 * parsers split with RemoveEmptyEntries and report bad input through EasyGame.Log. Most fall back
 * to zero or an empty result, but int.Parse in ToItem and ToProbReward can throw, and their list
 * versions pass those exceptions on. Each list parser hands its entries to the matching
 * single-value parser. Storage conversions come in pairs: guild and member lists travel as JSON
 * strings, and a long player key is split into two ints.
 */
using System;
using System.Collections.Generic;
using EasyGame;
using PokemonBackend;
using System.Reflection;
using System.Xml.Serialization;

namespace Pokemon
{
    public static class ExtMethods
    {
        /// <summary>
        /// 从字符串中解析出Int的值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int ToInt(this string str)
        {
            // int.TryParse uses NumberStyles.Integer and the current culture, so " 42 " and "-7"
            // parse but "12.5" or "1,000" fail. Both failure and empty input return 0, which
            // callers cannot tell apart from a real "0".
            if (string.IsNullOrEmpty(str))
            {
                EasyGame.Log.Warning("ToInt:null or empty str");
                return 0;
            }
            int val;
            if (!int.TryParse(str, out val))
            {
                EasyGame.Log.Warning("ToInt:invalid str:{0}", str);
                return 0;
            }
            return val;
        }

        /// <summary>
        /// Splits on any of the separator chars and parses each piece on its own. Empty pieces
        /// vanish, so "1,,2" gives [1,2]. A bad piece is logged and skipped, so "1,a,3" gives
        /// [1,3]. Input made only of separators gives an empty list.
        /// </summary>
        public static List<int> ToIntList(this string str, params char[] separator)
        {
            var l = new List<int>();
            var splits = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            var len = splits.Length;
            if (len == 0)
            {
                EasyGame.Log.Warning("ToIntList:invalid str:{0}", str);
                return l;
            }
            int val;
            for (int i = 0; i < len; i++)
            {
                if (!int.TryParse(splits[i], out val))
                {
                    EasyGame.Log.Warning("ToIntList:bad str:{0}", str);
                    continue;
                }
                l.Add(val);
            }
            return l;
        }

        /// <summary>
        /// Uses the same splitting rules as ToIntList but checks for null or empty input first.
        /// double.TryParse reads with the current culture, so whether "1.5" parses depends on that
        /// culture's decimal separator.
        /// </summary>
        public static List<double> ToDoubleList(this string str, params char[] separator)
        {
            var l = new List<double>();
            if (string.IsNullOrEmpty(str))
            {
                EasyGame.Log.Warning("ToDoubleList:null or empty str");
                return l;
            }
            var splits = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            var len = splits.Length;
            if (len == 0)
            {
                EasyGame.Log.Warning("ToDoubleList:invalid str:{0}", str);
                return l;
            }
            double val;
            for (int i = 0; i < len; i++)
            {
                if (!double.TryParse(splits[i], out val))
                {
                    EasyGame.Log.Warning("ToDoubleList:bad str:{0}", str);
                    continue;
                }
                l.Add(val);
            }
            return l;
        }

        /// <summary>
        /// Reads the first two pieces as type, then count, and ignores any beyond them: with ':' as
        /// separator, "3:10:99" gives type 3, count 10. Empty input gives a default Item with a
        /// warning. Fewer than two pieces throws ServiceException with code -1, and a non-numeric
        /// piece throws from int.Parse.
        /// </summary>
        public static Item ToItem(this string str, params char[] separator)
        {
            if (string.IsNullOrEmpty(str))
            {
                EasyGame.Log.Warning("ToItem:null or empty str");
                return new Item();
            }
            var split = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            int type = 0;
            int count = 0;
            if (split.Length < 2)            
                throw new ServiceException(-1, string.Format("to item fail, str:{0} is not items", str));
            type = int.Parse(split[0]);
            count = int.Parse(split[1]);
            Item item = new Item() { type = type, count = count };
            return item;
        }

        /// <summary>
        /// Parses at two levels: separator2 splits the string into entries, and separator1 splits
        /// each entry into type and count, so "1:5|2:10" with ':' and '|' gives two items. reson is
        /// only written into the warning. Empty input returns null rather than an empty list, so
        /// callers must check for it. Any exception from ToItem aborts the whole list.
        /// </summary>
        public static List<Item> ToItemList(this string str, char[] separator1, char[] separator2,string reson="")
        {
            if (string.IsNullOrEmpty(str))
            {
                Log.Warning("字符串转化为道具失败,字段为null,发生在表:{0}", reson);
                return null;
            }
            var list = new List<Item>();
            var splits = str.Split(separator2, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0, len=splits.Length; i < len; i++)
            {
                Item item = ToItem(splits[i], separator1);
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Reads the pieces in the order prob, type, count: "50:1001:3" gives prob 50, type 1001,
        /// count 3, and later pieces are ignored. Empty input is logged as an error and returns a
        /// default ProbReward. Non-numeric pieces throw from int.Parse.
        /// </summary>
        public static ProbReward ToProbReward(this string str, params char[] separator)
        {
            var reward = new ProbReward();
            if (string.IsNullOrEmpty(str))
            {
                EasyGame.Log.Error("ProbReward::Parse:null or empty str");
                return reward;
            }
            var split = str.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            reward.prob = int.Parse(split[0]);
            reward.type = int.Parse(split[1]);
            reward.count = int.Parse(split[2]);
            return reward;
        }

        /// <summary>
        /// 概率性奖励
        /// </summary>
        /// <param name="str"></param>
        /// <param name="separator1"></param>
        /// <param name="separator2"></param>
        /// <returns></returns>
        public static List<ProbReward> ToProbRewardList(this string str, char[] separator1, char[] separator2)
        {
            var list = new List<ProbReward>();
            if (string.IsNullOrEmpty(str))
            {
                EasyGame.Log.Error("ToProbRewardList:null or empty str");
                return list;
            }
            // Each entry split off by separator2 is handed to ToProbReward together with
            // separator1.
            var splits = str.Split(separator2, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0, len = splits.Length; i < len; i++)
            {
                ProbReward item = splits[i].ToProbReward( separator1);
                // Entries whose type is zero or negative are dropped, so "50:0:1" adds nothing
                // while "50:7:1" is kept.
                if (item != null&&item.type>0)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Swaps each position with a random index at or after it, reordering it in place
        /// with the given Random.
        /// </summary>
        public static void Shuffle<T>(this IList<T> arr, Random r)
        {
            // r.Next's upper bound is exclusive, so j runs from i to len-1. With len 3, the first
            // pass picks from 0..2, and the last pass can only swap the final element with itself.
            // This is the Fisher–Yates scheme, so every ordering is equally likely when r is
            // uniform.
            for (int i = 0, len = arr.Count; i < len; i++)
            {
                int j = r.Next(i, len);
                T tmp = arr[j];
                arr[j] = arr[i];
                arr[i] = tmp;
            }
        }

        /// <summary>
        /// Copies the stored record field by field into a PvpInfo. petId keeps its default here,
        /// unlike in ToPetPvpInfo.
        /// </summary>
        public static PvpInfo ToPvPInfo(this PokemonBackend.PvpInfoData data)
        {
            var info = new PvpInfo()
            {
                consecutiveWin = data.consecutiveWin,
                dailyBuyCount = data.dailyBuyCount,
                lastChangeTime = data.lastChangeTime,
                rank = data.rank,
                remainCount = data.remainCount,
                score = data.score,
                win = data.win,
            };
            return info;
        }

        /// <summary>
        /// Makes the same copy as ToPvPInfo plus petId, so both record kinds map onto the one
        /// PvpInfo type.
        /// </summary>
        public static PvpInfo ToPetPvpInfo(this PokemonBackend.PetPvpInfoData data)
        {
            var info = new PvpInfo()
            {
                consecutiveWin = data.consecutiveWin,
                dailyBuyCount = data.dailyBuyCount,
                lastChangeTime = data.lastChangeTime,
                petId = data.petId,
                rank = data.rank,
                remainCount = data.remainCount,
                score = data.score,
                win = data.win,
            };
            return info;
        }

        /// <summary>
        /// Reverses ToPvPInfo. The player key carries two ints: the high 32 bits become sid and the
        /// low 32 bits become pid. For the key (5L &lt;&lt; 32) | 7, sid is 5 and pid is 7.
        /// </summary>
        public static PokemonBackend.PvpInfoData ToTPvPInfoData(this PvpInfo data, long playerKey)
        {
            int sid = (int)(playerKey >> 32);
            // The mask keeps the low 32 bits as a value from 0 to 4294967295, and the int cast
            // wraps values at or above 2^31 to negatives. A low half of 0xFFFFFFFF therefore gives
            // pid -1.
            int pid = (int)(playerKey & 0xffffffff);
            var info = new PokemonBackend.PvpInfoData()
            {
                sid = sid,
                pid = pid,
                consecutiveWin = data.consecutiveWin,
                dailyBuyCount = data.dailyBuyCount,
                lastChangeTime = data.lastChangeTime,
                rank = data.rank,
                remainCount = data.remainCount,
                score = data.score,
                win = data.win
            };
            return info;
        }

        /// <summary>
        /// Works like ToTPvPInfoData for the pet record, splitting the key the same way and also
        /// writing petId.
        /// </summary>
        public static PokemonBackend.PetPvpInfoData ToTPetPvPInfoData(this PvpInfo data, long playerKey)
        {
            int sid = (int)(playerKey >> 32);
            int pid = (int)(playerKey & 0xffffffff);
            var info = new PokemonBackend.PetPvpInfoData()
            {
                sid = sid,
                pid = pid,
                consecutiveWin = data.consecutiveWin,
                dailyBuyCount = data.dailyBuyCount,
                lastChangeTime = data.lastChangeTime,
                rank = data.rank,
                petId = data.petId,
                remainCount = data.remainCount,
                score = data.score,
                win = data.win
            };
            return info;
        }

        /// <summary>
        /// Camp is always reset to its default. The generic columns n0, n1, n2 and n4 map to title,
        /// wing, orna and newGuidNumber, and ToTPlayerInfoData writes the same columns back, so the
        /// two mappings must change together. The id is built from the whole long key pk.
        /// </summary>
        public static PlayerInfo ToPayerInfo(this Backend.PlayerInfoData data, long pk)
        {
            var info = new PlayerInfo()
            {                
                camp = default(Camp),
                exp = data.exp,
                gem = data.gem,
                recharge = data.recharge,
                gender = data.gender,
                icon = data.icon,
                id = new Game.PlayerKey(pk),
                level = data.level,
                money = data.money,
                name = data.name,
                fight = data.fight,
                title=data.n0,
                wing=data.n1,
                orna=data.n2,
                newGuidNumber=data.n4,
                vipExp = data.vipExp
            };
            return info;
        }

        public static void SetExtra(this Backend.PlayerData data, string key, string json)
        {
            data.extra[key] = json;
        }

        /// <summary>
        /// Reverses ToPayerInfo: title, wing, orna and newGuidNumber go back into n0, n1, n2 and
        /// n4. energy and lastActive come from the caller rather than from the PlayerInfo, and
        /// energy is 0 unless given. No key fields are written here.
        /// </summary>
        public static Backend.PlayerInfoData ToTPlayerInfoData(this PlayerInfo data, DateTime lastActive, long energy = 0)
        {
            var info = new Backend.PlayerInfoData()
            {
                exp = data.exp,
                gem = data.gem,
                recharge = data.recharge,
                gender = data.gender,
                icon = data.icon,
                level = data.level,
                money = data.money,
                name = data.name,
                energy = energy,
                lastActive = lastActive,
                fight = data.fight,
                n0=data.title,
                n1=data.wing,
                n2=data.orna,
                n4=data.newGuidNumber,
                vipExp = data.vipExp
            };
            return info;
        }

        /// <summary>
        /// Copies the record as it stands, except that its id becomes the activity's version.
        /// </summary>
        public static Activity ToActivity(this Backend.ActivityData data)
        {
            var d = new Activity()
            {
                end = data.end, name = data.name, sort = data.sort, p0 = data.p0,
                start = data.start, type = data.type, version = data.id, content = data.content
            };
            
            return d;
        }

        /// <summary>
        /// Each list column holds JSON and is parsed back into its typed list. gScience is parsed
        /// only when its string is non-empty; otherwise it keeps whatever a new GuildInfo holds.
        /// ToTGuildData is the reverse step.
        /// </summary>
        public static Guild ToGuild(this PokemonGuildData data)
        {
            var guild = new Guild();
            var info = new GuildInfo();
            info.applicationList = JSON.Parse<List<PlayerInfo>>(data.applicationList);
            info.boss = JSON.Parse<List<GuildBossInfo>>(data.boss);
            info.buildingList = JSON.Parse<List<GuildBuildingInfo>>(data.buildingList);
            info.declaration = data.declaration;
            info.icon = data.icon;
            info.sid = data.sid;
            info.id = data.id;
            info.journalList = JSON.Parse<List<GuildJournal>>(data.journalList);
            info.messageList = JSON.Parse<List<Message>>(data.messageList);
            info.name = data.name;
            info.notice = data.notice;
            info.ownItemCount = data.ownItemCount;
            info.donate = JSON.Parse<List<GuildDonate>>(data.donate);
            if (!string.IsNullOrEmpty(data.gScience))
                info.gScience = JSON.Parse<GuildScienceInfo>(data.gScience);
            guild.info = info;
            return guild;
        }

        public static PokemonGuildData ToTGuildData(this Guild data)
        {
            // Serializes the lists and gScience unconditionally, while ToGuild skips an empty
            // gScience string on the way back.
            var info = data.info;
            var gd = new PokemonGuildData()
            {
                applicationList = JSON.Serialize(info.applicationList),
                boss = JSON.Serialize(info.boss),
                buildingList = JSON.Serialize(info.buildingList),
                declaration = info.declaration,
                icon = info.icon,
                sid=info.sid,
                id=info.id,
                journalList = JSON.Serialize(info.journalList),
                messageList = JSON.Serialize(info.messageList),
                name = info.name,
                notice = info.notice,
                ownItemCount = info.ownItemCount,
                gScience = JSON.Serialize(info.gScience),
                donate = JSON.Serialize(info.donate)
            };
            return gd;
        }

        /// <summary>
        /// Builds only the stored part of a member and leaves playerInfo unset. ToTGuildMember
        /// reads sid and pid from playerInfo.id, so playerInfo must be attached before converting
        /// back. gemBuilding and mScience are parsed only when their strings are non-empty, and
        /// position is cast from its stored int to GuildPositionType.
        /// </summary>
        public static GuildMember ToGuildMember(this PokemonGuildMemberData data)
        {
            var gm = new GuildMember();
            gm.info = new MemberInfo();
            var info = gm.info;
            info.bootyBuilding = JSON.Parse<List<Item>>(data.bootyBuilding);
            info.bossCount = data.bossCount;
            info.contributionValue = data.contributionValue;
            info.dailyContributionValue = data.dailyContributionValue;
            info.goldBuilding = JSON.Parse<List<Item>>(data.goldBuilding);
            if (!string.IsNullOrEmpty(data.gemBuilding))
                info.gemBuilding= JSON.Parse<List<Item>>(data.gemBuilding);
            info.guildId = data.guildId;
            info.leavePokemon = JSON.Parse<List<LeavePokemonInfo>>(data.leavePokemon);
            info.maxContributionValue = data.maxContributionValue;            
            info.position = (GuildPositionType)data.position;
            info.shopBuyCount = data.shopBuyCount;
            if (!string.IsNullOrEmpty(data.mScience))
                info.mScience = JSON.Parse<MemberScienceInfo>(data.mScience);
            info.time = data.time;
            info.isRefreshDonate = data.isRefreshDonate;
            return gm;
        }

        /// <summary>
        /// Reverses ToGuildMember: position goes back to its int value and every JSON column is
        /// serialized.
        /// </summary>
        public static PokemonGuildMemberData ToTGuildMember(this GuildMember data)
        {
            var info = data.info;
            var gm = new PokemonGuildMemberData()
            {
                sid = data.playerInfo.id.sid,
                pid = data.playerInfo.id.pid,
                bootyBuilding = JSON.Serialize(info.bootyBuilding),
                bossCount = info.bossCount,
                contributionValue = info.contributionValue,
                dailyContributionValue = info.dailyContributionValue,
                goldBuilding = JSON.Serialize(info.goldBuilding),
                gemBuilding = JSON.Serialize(info.gemBuilding),
                guildId = info.guildId,
                leavePokemon = JSON.Serialize(info.leavePokemon),
                maxContributionValue = info.maxContributionValue,
                position = (int)info.position,
                shopBuyCount = info.shopBuyCount,
                mScience = JSON.Serialize(info.mScience),
                time = info.time,
                isRefreshDonate = info.isRefreshDonate
            };
            return gm;
        }

        /// <summary>
        /// All rank entries below are built from this one PlayerInfo.
        /// </summary>
        public static PlayerRank ToPlayerRank(this PokemonBackend.PlayerRankData data)
        {
            var pr = new PlayerRank();
            pr.info = new PlayerInfo()
            {
                camp = default(Camp),
                exp = data.exp,
                fight = data.fight,
                gem = data.gem,
                gender = data.gender,
                icon = data.icon,
                id = new Game.PlayerKey(data.sid,data.pid),
                level = data.level,
                money = data.money,
                name = data.name,
                recharge = data.recharge,
                title = data.n0,
                wing = data.n1,
                orna = data.n2
            };
            // The array is indexed by RankKindType. A slot is filled only when its column, v1 to
            // v16, is positive, and stays null otherwise, so readers must skip null entries. A
            // stored v14 of 30 puts an entry built with 30 at the Tower index.
            pr.ranks = new PlayerRankData[17];
            if (data.v1 > 0)
            {
                pr.ranks[(int)RankKindType.ACompositive] = new PlayerRankData(pr.info, data.v1, 0);
            }
            if (data.v2 > 0)
            {
                pr.ranks[(int)RankKindType.ABestPokemon] = new PlayerRankData(pr.info, data.v2, 0);
            }
            if (data.v3 > 0)
            {
                // v3 here and v12 for DGuild pass their value as the third constructor argument
                // with zero second. Every other column passes its value second, with zero third.
                pr.ranks[(int)RankKindType.AGuild] = new PlayerRankData(pr.info, 0, data.v3);
            }
            if (data.v4 > 0)
                pr.ranks[(int)RankKindType.BCompositive] = new PlayerRankData(pr.info, data.v4, 0);
            if (data.v5 > 0)
                pr.ranks[(int)RankKindType.BBestPokemon] = new PlayerRankData(pr.info, data.v5, 0);
            if (data.v6 > 0)
                pr.ranks[(int)RankKindType.BGuild] =new PlayerRankData(pr.info, data.v6, 0);
            if (data.v7 > 0)
                pr.ranks[(int)RankKindType.CCompositive] = new PlayerRankData(pr.info, data.v7, 0);
            if (data.v8 > 0)
                pr.ranks[(int)RankKindType.CBestPokemon] = new PlayerRankData(pr.info, data.v8, 0);
            if (data.v9 > 0)
                pr.ranks[(int)RankKindType.CGuild] = new PlayerRankData(pr.info, data.v9, 0);
            if (data.v10 > 0)
                pr.ranks[(int)RankKindType.DCompositive] = new PlayerRankData(pr.info, data.v10, 0);
            if (data.v11 > 0)
                pr.ranks[(int)RankKindType.DBestPokemon] = new PlayerRankData(pr.info, data.v11, 0);
            if (data.v12 > 0)
                pr.ranks[(int)RankKindType.DGuild] = new PlayerRankData(pr.info, 0, data.v12);
            if (data.v13 > 0)
                pr.ranks[(int)RankKindType.Rider] = new PlayerRankData(pr.info, data.v13, 0);
            if (data.v14 > 0)
                pr.ranks[(int)RankKindType.Tower] = new PlayerRankData(pr.info, data.v14, 0);
            if (data.v15 > 0)
                pr.ranks[(int)RankKindType.Billionaire] = new PlayerRankData(pr.info, data.v15, 0);
            if (data.v16 > 0)
                pr.ranks[(int)RankKindType.LevelMax] = new PlayerRankData(pr.info, data.v16, 0);
            return pr;
        }

        public static GuildMemberInfo ToGuildMemberInfo(this GuildMember data)
        {
            var info = data.info;
            var mi = new GuildMemberInfo()
            {
                contributionValue = info.contributionValue,
                dailyContributionValue = info.dailyContributionValue,
                playerInfo = data.playerInfo,
                position = info.position,
                time = info.time
            };
            return mi;
        }

        /// <summary>
        /// buildingList and donate are assigned rather than copied, so the summary shares those
        /// list objects with the guild and later changes to them show through.
        /// </summary>
        public static GuildBaseInfo ToGuildBaseInfo(this Guild data)
        {
            var info = data.info;
            var gi = new GuildBaseInfo()
            {
                buildingList = info.buildingList,
                chairmanName = data.chairmanName,
                declaration = info.declaration,
                icon = info.icon,
                id = info.id,
                memberList = data.MemberList,
                name = info.name,
                notice = info.notice,
                donate=info.donate
            };
            return gi;
        }
    }

}
