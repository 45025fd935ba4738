/*
 * Names import and load error cases, from bad file format to empty estimate.
 */
namespace Oferent.Helpers
{
    public enum OferentErrorEnum
    {
        InvalidFileFormat,
        VersionError,
        AgencyNotEqual,
        ProjectNotEqual,
        SettlementNotEqual,
        EmptyEstimate
        
    }
}
