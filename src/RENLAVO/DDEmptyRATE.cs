/*
 * Stub rate service; Rate does nothing.
 */
using UnityEngine;
using RENLAVO;

namespace RENLAVO
{
    class DDEmptyRATE : IDDRATE
    {
        public DDEmptyRATE()
        {
        }

        public void Rate()
        {
        }
    }
}
