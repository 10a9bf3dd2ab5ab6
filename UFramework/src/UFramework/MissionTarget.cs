/*
 * Holds one mission target: a type cast from an int, an id and a count.
 */
namespace UFramework
{
    public class MissionTarget
    {
        public eMissionTargetType type;
        public int Id;
        public int Count;
        public MissionTarget(int mtype, int mid, int mcount)
        {
            type = (eMissionTargetType)mtype;
            Id = mid;
            Count = mcount;
        }
    }
}
