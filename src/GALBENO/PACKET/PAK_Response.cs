using UnityEngine ;

namespace GALBENO.PACKET
{
}
