/*
 * Location precision levels, converted to Parlay X LocationAccuracy by member name.
 */
namespace hr.brarerix.mgw.client.location
{
    public enum Accuracy
    {
        Low,
        Medium,
        High
    }
}
