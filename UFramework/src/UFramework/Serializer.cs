/*
 * Reads config tables straight from their files in the config bundle folder, without the asset
 * bundle manager. Each Deserialize_ method parses one table's CFG_X_ARRAY bytes and hands back its
 * rows under the table's file name.
 */
using System.Collections.Generic;
using System.IO;
using Google.Protobuf;
using UnityEngine;

namespace UFramework
{
    public class Serializer
    {
        private static readonly string ConfigFolder = "AssetBundles/Windows/config";

        public void Deserialize_CFG_Buff(out Dictionary<string, List<IMessage>> arrayClassStrToBinaryDataDict)
        {
            arrayClassStrToBinaryDataDict = Deserialize("CFG_Buff", CFG_Buff_ARRAY.Parser, table => table.Items);
        }

        public void Deserialize_CFG_Campsite(out Dictionary<string, List<IMessage>> arrayClassStrToBinaryDataDict)
        {
            arrayClassStrToBinaryDataDict = Deserialize("CFG_Campsite", CFG_Campsite_ARRAY.Parser, table => table.Items);
        }

        private Dictionary<string, List<IMessage>> Deserialize<TArray, TItem>(string fileName, MessageParser<TArray> parser,
            System.Func<TArray, IEnumerable<TItem>> items) where TArray : IMessage<TArray> where TItem : IMessage
        {
            string path = Path.Combine(Application.streamingAssetsPath, ConfigFolder, fileName + ".bytes");
            TArray table = parser.ParseFrom(File.ReadAllBytes(path));

            List<IMessage> rows = new List<IMessage>();
            foreach (TItem item in items(table))
                rows.Add(item);

            Dictionary<string, List<IMessage>> result = new Dictionary<string, List<IMessage>>();
            result.Add(fileName, rows);
            return result;
        }
    }
}
