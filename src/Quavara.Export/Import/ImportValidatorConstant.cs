/*
 * Holds the accepted answer codes, as strings, for a 0/1 flag and for the water table, soil type
 * and OSHA choices.
 */
namespace Quavara.Export.Import
{
    public static class ImportValidatorConstant
    {
        public readonly static string[] CST_VALIDATOR_BOOL = new string[] { "0", "1" };
        public readonly static string[] CST_VALIDATOR_WATERTABLE = new string[] { "1", "2", "3" };
        public readonly static string[] CST_VALIDATOR_SOILTYPE = new string[] { "0", "1", "2" };
        public readonly static string[] CST_VALIDATOR_OSHA = new string[] { "1", "2", "3", "4" };
    }
}
