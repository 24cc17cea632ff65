/*
 * Wraps a single LPPASSControlDirection value, which stays NONE until the constructor sets it.
 */
namespace LPPASS
{
  internal class BarrierControlParams
  {
    public LPPASSControlDirection Direction = LPPASSControlDirection.NONE;
    public BarrierControlParams(LPPASSControlDirection iDirection)
    {
      Direction = iDirection;
    }
  }
}
