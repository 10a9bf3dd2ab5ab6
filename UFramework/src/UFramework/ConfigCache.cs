/*
 * Config rows kept in memory by a ConfigSingleton: the rows of each table file by file name, and
 * the rows of the buff and campsite tables by key and by file.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace UFramework
{
    public class ConfigCache
    {
        public Dictionary<string, List<IMessage>> ClassFileNameToArrayProDict = new Dictionary<string, List<IMessage>>();
        public Dictionary<int, CFG_Buff> ID_To_CFG_Buff = new Dictionary<int, CFG_Buff>();
        public Dictionary<string, CFG_Buff> File_To_CFG_Buff = new Dictionary<string, CFG_Buff>();
        public Dictionary<int, CFG_Campsite> Lv_To_CFG_Campsite = new Dictionary<int, CFG_Campsite>();
        public Dictionary<string, CFG_Campsite> File_To_CFG_Campsite = new Dictionary<string, CFG_Campsite>();
    }
}
