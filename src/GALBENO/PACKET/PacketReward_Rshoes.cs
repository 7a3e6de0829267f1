/*
 * Boots reward holding the current boot count and the amount added.
 */
namespace GALBENO.PACKET
{
    public class PacketReward_Rshoes : PacketReward
    {
        public PacketReward_Rshoes(){}
        public int CurrentRshoes { get; set; }
        public int AddRshoes { get; set; }
    }
}
