/*
 * Keeps each server's elf center capture tasks in memory and mirrors them to the database.
 * LoadElfTaskData reads the stored rows into the shared _elfTask dictionary. InitElfTask then
 * gives each configured server with no rows three freshly rolled tasks and writes everything back.
 * RefreshELfTask rolls the Pokémon id list for one task from the task table, and the save and
 * update methods store that list as JSON.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PokemonBackend;
using EasyGame;
using Pokemon;
namespace Game
{
    class ElfCenterTask
    {
        /// <summary>
        /// Maps a server id to that server's task list. LoadElfTaskData and InitElfTask fill it,
        /// and GetElfTaskInfo reads it.
        /// </summary>
        public static Dictionary<int, List<ElfTaskInfo>> _elfTask = new Dictionary<int, List<ElfTaskInfo>>();
        /// <summary>
        /// Rows are grouped by sid, so two rows with sid 5 end up in one list under key 5.
        /// InitElfTask runs only after the awaited query has completed.
        /// </summary>
        public static async void LoadElfTaskData()
        {
            string sql = string.Format("select * from t_elf_task where sid in({0});", string.Join(",", VeldaTec.serverIdList ));
            var elfTaskData = await DatabaseMysql.QueryObjectsAsync<ElfTaskData>(sql);
            for (int i = 0; i < elfTaskData.Count; i++)
            {
                ElfTaskData task = elfTaskData[i];
                if(_elfTask.ContainsKey(task.sid))
                {
                    _elfTask[task.sid].Add(ElfCenterTask.ToElfTaskInfo(task));
                }
                else
                {
                    List<ElfTaskInfo> info = new List<ElfTaskInfo>();
                    info.Add(ElfCenterTask.ToElfTaskInfo(task));
                    _elfTask.Add(task.sid, info);
                }                
            }

            InitElfTask();
        }
        public static void InitElfTask()
        {
            bool save = false;
            foreach (var sid in VeldaTec.serverIdList)
            {
                List<ElfTaskInfo> infos = new List<ElfTaskInfo>();
                // For servers that had rows, TryGetValue returns the existing list, so only
                // servers with no stored tasks get new ones.
                if (!_elfTask.TryGetValue(sid, out infos))
                {
                    infos = new List<ElfTaskInfo>(); 
                    // A new server gets tasks 1, 2 and 3. Each has a rolled Pokémon list and the
                    // current time, and a database row is created for each.
                    for (int i = 0; i < 3; i++)
                    {
                        ElfTaskInfo info = new ElfTaskInfo();
                        info.sid = sid;
                        info.id = i + 1;
                        info.pmids= RefreshELfTask(info.id);
                        info.lastTime = DateTime.Now;
                        infos.Add(info);
                        VeldaTec.DataStorage.CreatePokemonElfTask(sid, info.id, EasyGame.JSON.Serialize(info.pmids), info.lastTime);
                        save = true;
                    }
                }
                // For a server that already had tasks, this stores the same list back.
                _elfTask[sid] = infos;
            }
            // If any server got new tasks, every server's tasks are written again through
            // ElfTaskSave.
            if (save)
                ElfTaskSave();
        }
      
        public static void ElfTaskSave()
        {
            foreach (var kv in _elfTask)
            {
                var elftask = kv.Value;
                if (elftask == null)
                {
                    EasyGame.Log.Error("不存在的服务器:{0}", kv.Key);
                    continue;
                }
                foreach (var info in elftask)
                {
                    VeldaTec.DataStorage.UpdatePokemonElfTask(kv.Key, info.id, EasyGame.JSON.Serialize(info.pmids), info.lastTime);
                }
                EasyGame.Log.Debug("保存服务器 {0} 精灵任务数据完成!", kv.Key);
            }
        }
        public static ElfTaskInfo ToElfTaskInfo(ElfTaskData data)
        {
            ElfTaskInfo info = new ElfTaskInfo();
            info.sid = data.sid;
            info.id = data.taskID;
            info.pmids = EasyGame.JSON.Parse<List<int>>(data.pmids);
            info.lastTime = data.lastTime;
            return info;
        }
        /// <summary>
        /// Draws one Pokémon id for each demand entry of the task row, using that demand's type and
        /// the shared random source. An unknown task id logs an error and returns an empty list.
        /// </summary>
        public static List<int> RefreshELfTask(int id)
        {
            var table = GameTables.精灵中心捕捉任务.FirstOrDefault(e => e.taskId == id);
            List<int> pmids = new List<int>();
            if(table == null)
            {
                EasyGame.Log.Error("精灵中心捕捉任务表没有任务id:{0}信息", id); return pmids;
            }
            for (int i = 0; i < table.parsedDemand.Count; i++)
            {
                int pmid = GameTables.RefreshElfTaskPm(table.parsedDemand[i].type, PokemonPlayer.rand);
                // Redraws while the id is already in the list. The check compares with the default
                // 0, so an id of 0 is never treated as a repeat.
                while (pmids.FirstOrDefault(e=>e==pmid)!=0)
                {
                    pmid = GameTables.RefreshElfTaskPm(table.parsedDemand[i].type, PokemonPlayer.rand);
                }
                pmids.Add(pmid);
            }
            return pmids;
        }

        public static List<ElfTaskInfo> GetElfTaskInfo(int sid)
        {
            // When sid is absent, TryGetValue leaves infos null, so the caller gets null after the
            // error is logged.
            List<ElfTaskInfo> infos;
            if(!_elfTask.TryGetValue(sid, out infos))
            {
                EasyGame.Log.Error("not found sid in "+sid+" ElfTaskInfo!");
            }
            return infos;
        }

        /// <summary>
        /// Writes the task's Pokémon list and time under the sid and id passed in, not the ones
        /// stored in info.
        /// </summary>
        public static void UpdateElfTaskData(ElfTaskInfo info, int sid ,int id)
        {
            VeldaTec.DataStorage.UpdatePokemonElfTask(sid, id, EasyGame.JSON.Serialize(info.pmids), info.lastTime);
        }
    }
}
