/*
 * Save record with the same layout as LevelStatus: an unlock flag, a star count and a move record.
 * LoadDataFromJson deserializes these or builds defaults, and the constructor leaves stars and
 * moves at 0.
 */
using UnityEngine;

namespace ALSAFEN
{
    [System.Serializable]
    public class LevelStatus_Json
    {
        public int unlock;
        public int starNumber;
        public int moveRecord;

        public LevelStatus_Json(int unlock)
        {
            this.unlock = unlock;
        }
    }
}
