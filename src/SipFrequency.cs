/*
 * Names the OmsProtos SIP frequencies for the plug-in, value for value; BIWEEKLY is Fortnightly.
 */
using OmsProtos;

namespace EquitySipPlugin
{
    public enum SipFrequency
    {
        DAILY = (int)SIPFrequency.Daily,
        WEEKLY = (int)SIPFrequency.Weekly,
        BIWEEKLY = (int)SIPFrequency.Fortnightly,
        MONTHLY = (int)SIPFrequency.Monthly
    }
}
