/*
 * Holds the shared constant MAX_DEVICE, fixed at six.
 */
using ZalroVik;
using LorroBex;

namespace LorroBex
{
    class Params
    {
        public const int MAX_DEVICE = 6;
    }
}
