// DWBarrierLib: a library that LPConfigrationForm names by a using only; none of its members is used,
// so the namespace alone stands in for it.
namespace DWBarrierLib
{
}
