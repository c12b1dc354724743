/*
 * Holds the record types saved per player and the mining game state built on them. Mining keeps a
 * 12 by 10 grid in two forms: a flat list of cubes rebuilt from a seed, and one packed uint per
 * row in MiningInfoData.states that InitMining reads back. InitMining must run first. It rebuilds
 * the cubes from data.seed, overlays the saved states, swaps one random cube for the miningBOSS id
 * and settles finished digs. The Tansuoli methods share data.tansuoli and data.last, folding
 * recovery from elapsed time into the stored value before each change.
 */
using System.Collections.Generic;
using System.Linq;
using EasyGame;

namespace Pokemon
{
    public class PlayerInfoDataExt : Backend.PlayerInfoData
    {
        public int sid;
        public int pid;
    }

    public class HomeInfoData
    {
        public int sid;
        public int pid;
        public int level;
        public int search;
        public string furnitures;
        public string fgashapon;
    }

    public class CreateReward
    {
        public string account;
        public CreateRewardType rewardType;
        public int sid;
        public int pid;
        public string reward;
        public byte state;
    }

    public class AccountData
    {
        /// <summary>
        /// id 账号
        /// </summary>
        public string account;
        /// <summary>
        /// 平台
        /// </summary>
        public int platform;
        /// <summary>
        /// 密码
        /// </summary>
        public string password;
        /// <summary>
        /// 角色id
        /// </summary>
        public int pid;
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public System.DateTime lastLogin;
        /// <summary>
        /// 注册时间
        /// </summary>
        public System.DateTime registerTime;
        public int lastServer;//最后登录服务器
    }

    public class MiningInfoData
    {
        public int lv;
        public int maxLv;
        public int digCount;
        public int autoCount;
        /// <summary>
        /// Seed for the cube layout; InitMining replaces it with a draw in 1..65534 whenever it
        /// starts a fresh grid.
        /// </summary>
        public int seed = 1;
        /// <summary>
        /// Stamina starts full at the configured maximum, and last marks when recovery counting
        /// began.
        /// </summary>
        public int tansuoli = GameTables.Constant.MiningCostMax;

        public System.DateTime last = System.DateTime.Now;
        public System.DateTime autoStart = System.DateTime.Now;
        /// <summary>
        /// One entry per grid row, three bits per column, so the 10 columns use the low 30 bits.
        /// </summary>
        public uint[] states = new uint[Mining.row];
        public List<MiningDig> dig = new List<MiningDig>();
        public List<MiningOccupy> occupy = new List<MiningOccupy>();
    }

    public class Mining
    {
        /// <summary>
        /// mask selects one 3-bit cell state, so a state value must fit in 0..7.
        /// </summary>
        public const uint mask = 0x7;
        public const int maskBits = 3;
        public const int row = 12;
        public const int column = 10;

        /// <summary>
        /// Flat row-major list, null until InitMining: cell (hang, lie) is at column * hang + lie,
        /// so (2, 3) is index 23.
        /// </summary>
        public List<MiningCube> cubes;
        public MiningInfoData data = new MiningInfoData();
        public MiningInfo Info
        {
            get
            {
                MiningInfo info = new MiningInfo
                {
                    cubes = this.cubes,
                    dig = this.data.dig,
                    last = this.data.last,
                    lv = this.data.lv,
                    maxLv = this.data.maxLv,
                    occupy = this.data.occupy,
                    tansuoli = this.data.tansuoli,
                };
                return info;
            }
        }

        public bool CheckState(int hang, int lie, MiningState miningState)
        {
            int index = column * hang + lie;
            return cubes[index].state == miningState;
        }

        /// <summary>
        /// Writes the state to both the cube and the packed row. For lie 2 the shift is 6: the old
        /// three bits at 6..8 are isolated and XORed away, then the new value shifted left by 6 is
        /// ORed in, leaving the other nine cells of the row untouched.
        /// </summary>
        public void SetState(int hang, int lie, MiningState miningState)
        {
            int index = column * hang + lie;
            cubes[index].state = miningState;

            int shift = maskBits * lie;
            uint newValue = (((uint)miningState) << shift);
            uint originValue = data.states[hang];
            uint tmp = (originValue >> shift) & mask;
            tmp <<= shift;
            originValue ^= tmp;
            originValue |= newValue;
            data.states[hang] = originValue;
        }

        //checkCount,recoverNeed,limit
        public bool CheckTansuoli(int count, int recoverNeed, int limit)
        {
            // Negative costs are rejected outright.
            if (count < 0)
                return false;
            int current = data.tansuoli;
            // Recovery is computed only for this check and is not stored; data.tansuoli and
            // data.last are left as they are.
            if (current < limit)
            {
                var now = System.DateTime.Now;
                int secondDelta = (int)System.Math.Ceiling((now - data.last).TotalSeconds);

                // Elapsed seconds are rounded up and divided by recoverNeed, which must be
                // nonzero: 150 seconds at 60 per point yields 2 points, capped at limit.
                int addRecover = secondDelta / recoverNeed;
                if (addRecover > 0)
                {
                    current = System.Math.Min(current + addRecover, limit);
                }
            }
            return current >= count;
        }

        //count,recoverNeed,limit
        public void AddTansuoli(int count, int recoverNeed, int limit)
        {
            // Settles pending recovery before adding, so count lands on the current value; the
            // result may pass limit because count is added after the cap.
            if (data.tansuoli < limit)
            {
                var now = System.DateTime.Now;
                int secondDelta = (int)System.Math.Ceiling((now - data.last).TotalSeconds);

                int addRecover = secondDelta / recoverNeed;
                // left keeps the partial progress toward the next point.
                int left = secondDelta % recoverNeed;
                if (addRecover > 0)
                {
                    data.tansuoli = System.Math.Min(data.tansuoli + addRecover, limit);
                    // At the cap the clock restarts at now. Otherwise last moves back by left
                    // seconds: 150 s at 60 per point adds 2 and sets last to now minus 30 s, so
                    // those 30 s still count toward the next point.
                    if (data.tansuoli == limit)
                        data.last = now;
                    else
                        data.last = now.AddSeconds(-left);
                }
            }
            else
            {
                // While full, last is kept at now, so time spent at or above limit never turns
                // into recovery later.
                data.last = System.DateTime.Now;
            }

            data.tansuoli += count;
        }

        //count,recoverNeed,limit
        public void SpendTansuoli(int count, int recoverNeed, int limit)
        {
            // A zero or negative spend returns without settling recovery or touching last.
            if (count <= 0) return;
            // Same settle step as AddTansuoli, so the subtraction applies to the recovered value.
            if (data.tansuoli < limit)
            {
                var now = System.DateTime.Now;
                int secondDelta = (int)System.Math.Ceiling((now - data.last).TotalSeconds);

                int addRecover = secondDelta / recoverNeed;
                int left = secondDelta % recoverNeed;
                if (addRecover > 0)
                {
                    data.tansuoli = System.Math.Min(data.tansuoli + addRecover, limit);
                    if (data.tansuoli == limit)
                        data.last = now;
                    else
                        data.last = now.AddSeconds(-left);
                }
            }
            else
            {
                data.last = System.DateTime.Now;
            }
            data.tansuoli = data.tansuoli - count;
        }

        /// <summary>
        /// recoverNeed:体力恢复需要的时间,limit体力恢复的上线
        /// </summary>
        public void RecoverTansuoli(int recoverNeed, int limit)
        {
            // Only settles recovery into data.tansuoli and data.last, with the same carry-over of
            // leftover seconds; nothing is spent or added.
            if (data.tansuoli < limit)
            {
                var now = System.DateTime.Now;
                int secondDelta = (int)System.Math.Ceiling((now - data.last).TotalSeconds);

                int addRecover = secondDelta / recoverNeed;
                int left = secondDelta % recoverNeed;
                if (addRecover > 0)
                {
                    data.tansuoli = System.Math.Min(data.tansuoli + addRecover, limit);
                    if (data.tansuoli == limit)
                        data.last = now;
                    else
                        data.last = now.AddSeconds(-left);
                }
            }
            else
            {
                data.last = System.DateTime.Now;
            }
        }

        /// <summary>
        /// Resolves timed digs whose cost time has passed.
        /// </summary>
        public void DisposeMiningDig()
        {
            int count = data.dig.Count;
            if (count == 0) return;

            // Walks backwards so that RemoveAt does not shift entries not yet visited.
            for (int i = count - 1; 0 <= i; --i)
            {
                MiningDig dig = data.dig[i];
                MiningCube cube = cubes[column * dig.hang + dig.lie];

                table_挖矿块 info = GameTables.GetTMingCube(cube.id);
                // A dig whose cube has no table row, or whose cube is already at or past
                // MS_Discover, is simply dropped.
                if (info != null)
                {
                    if ((long)cube.state < (long)MiningState.MS_Discover)
                    {
                        var tmp = System.DateTime.Now - dig.time;
                        // One second is added to the elapsed time; a dig still short of costTime
                        // stays in the list for a later call.
                        double secondDelta = tmp.TotalSeconds + 1;
                        if (secondDelta < info.costTime)
                            continue;
                        // A finished dig marks the cell discovered in both the cube and the packed
                        // state, then falls through to removal.
                        SetState(dig.hang, dig.lie, MiningState.MS_Discover);
                    }
                }

                data.dig.RemoveAt(i);
            }
        }
        /// <summary>
        /// Bounds check for grid coordinates: hang must be in 0..11 and lie in 0..9.
        /// </summary>
        public bool CheckHangLie(int hang, int lie)
        {
            if (!(0 <= hang && hang < row && 0 <= lie && lie < column))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Replaces one random cell with a fresh cube that carries the miningBOSS id and no item,
        /// keeping that cell's current state. r continues the seeded sequence, so the same seed and
        /// the same earlier draws pick the same cell.
        /// </summary>
        public void CheckMiningHasEnter(System.Random r)
        {
            int hang = r.Next(0, row);
            int lie = r.Next(0, column);
            int index = hang * column + lie;
            MiningCube cube = cubes[index];
            MiningCube newCube = new MiningCube();
            newCube.id = GameTables.Constant.miningBOSS;
            newCube.item = null;
            newCube.state = cube.state;
            cubes[index] = newCube;
        }

        public bool IsAutoMining(table_vip设置 vip)
        {
            // Auto mining lasts autoCount times the VIP's per-count seconds, measured from
            // autoStart; 2 counts at 3600 give a target two hours after the start.
            int limit = (int)(data.autoCount * vip.autoMiningTime);
            var target = data.autoStart.AddSeconds(limit);
            if (target > System.DateTime.Now)
            {
                EasyGame.Log.Warning("IsAutoMining:start time:{0},count:{1},vip:{2},target time:{3}", data.autoStart, data.autoCount, vip.level, target);
                return true;
            }

            return false;
        }

        public void InitMining(int level, uint[] states = null)
        {
            // With no saved states this is a fresh grid: a new seed, every cell at state 0 and no
            // pending digs. With saved states the existing seed is reused, so the same layout is
            // rebuilt.
            if (states == null)
            {
                data.seed = PokemonPlayer.rand.Next(1, 0xFFFF);
                states = new uint[Mining.row];
                data.states = states;
                data.dig = new List<MiningDig>();
            }

            var r = new System.Random(data.seed);
            cubes = GameTables.BuildMiningCubes(level, (Mining.row * Mining.column), r);

            int cubeIndex = 0;
            // Unpacks each row low bits first: column 0 is bits 0..2, column 1 is bits 3..5, and
            // so on.
            for (int i = 0; i < Mining.row; ++i)
            {
                uint tmp = states[i];
                for (int j = 0; j < Mining.column; ++j)
                {
                    cubes[cubeIndex].state = (MiningState)(tmp & Mining.mask);
                    cubeIndex += 1;
                    tmp >>= Mining.maskBits;
                }
            }

            // maxLv only ever rises.
            data.lv = level;
            data.maxLv = System.Math.Max(data.maxLv, level);

            // Runs after the states are applied, so the boss cube keeps the restored state of its
            // cell. It also runs before DisposeMiningDig, which reads cube ids and states.
            CheckMiningHasEnter(r);

            DisposeMiningDig();
        }

        /// <summary>
        /// Returns null before adding anything once the occupy list reaches the configured limit.
        /// Otherwise the new id is one more than the largest existing id, or 1 for an empty list,
        /// so ids 1 and 4 give 5 and ids stay unique after removals.
        /// </summary>
        public MiningOccupy BuildMiningOccupy(MiningCube cube, int hang, int lie, System.DateTime now)
        {
            var item = new MiningOccupy();
            int key = 1;
            if (data.occupy.Count >= GameTables.Constant.miningOccupiedCountLimit)
                return null;
            if (data.occupy.Count != 0)
            {
                key = data.occupy.Max(o => o.id) + 1;
            }

            item = new MiningOccupy
            {
                cubeId = cube.id,
                hang = hang,
                id = key,
                item = cube.item,
                lie = lie,
                lv = data.lv,
                time = now
            };
            data.occupy.Add(item);
            return item;
        }
    }

    class CDKeyGiftData
    {
        public int serial;
        public string name;
        public string desc;
        public string content;
    }
}
