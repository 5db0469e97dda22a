/*
 * Gives the invitation type number 20 the name Picnic.
 */
namespace CALRIBEX
{
    public enum Invitation_Type
    {
        Picnic = 20
    }
}
