// Stands in for IxledorCFe.Classes.SatUF of the IxledorCFe SAT/MFE library (not available):
// the states of the CF-e, numbered by their IBGE code as in the note's cUF.
namespace IxledorCFe.Classes
{
    public enum SatUF
    {
        SP = 35,
        SAO_PAULO = 35
    }
}
