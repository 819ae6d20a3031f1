/*
 * Keeps one lazily created instance whose AllData dictionary maps string keys to idiomStageCell
 * entries, and lookups return null for unknown keys.
 */
using System.Collections.Generic;

namespace Config
{
    //成语闯关
    public partial class idiomStageConfig
    {
        private static idiomStageConfig _inst;
        public Dictionary<string, idiomStageCell> AllData;
        public readonly int RowNum = 600;

        private idiomStageConfig() { }


        public static idiomStageConfig getInstace()
        {
            if (_inst != null)
            {
                return _inst;
            }
            // The instance is built and InitData runs only on the first call; later calls return
            // the cached instance.
            _inst = new idiomStageConfig();
            _inst.InitData();
            return _inst;
        }


        public idiomStageCell getCell(string key)
        {
            idiomStageCell cell = null;
            AllData.TryGetValue(key, out cell);
            return cell;
        }

        public idiomStageCell getCell(int key)
        {
            idiomStageCell cell = null;
            // Integer keys go through ToString, so 5 looks up "5".
            AllData.TryGetValue(key.ToString(), out cell);
            return cell;
        }
    }
}
