/*
 * Keeps ready-made PropertyChangedEventArgs, one per property name, each created once when the
 * class is first used and then shared by every sender that passes it. Each instance carries the
 * name of its own field as nameof gives it, so the field name is the exact string that WPF matches
 * against binding paths.
 */
using System.ComponentModel;

namespace EquitySipPlugin
{
    // The change notices of the SIP book's rows, one per property.
    public static class SipRow
    {
        /// <summary>
        /// Here nameof refers to this field itself, so PropertyName is "SipName". Renaming a field
        /// changes the string its notice carries, and WPF refreshes only bindings whose path is
        /// that exact name.
        /// </summary>
        public static readonly PropertyChangedEventArgs SipName = new PropertyChangedEventArgs(nameof(SipName));
        public static readonly PropertyChangedEventArgs AccId = new PropertyChangedEventArgs(nameof(AccId));
        public static readonly PropertyChangedEventArgs UserId = new PropertyChangedEventArgs(nameof(UserId));
        public static readonly PropertyChangedEventArgs BrokerId = new PropertyChangedEventArgs(nameof(BrokerId));
        public static readonly PropertyChangedEventArgs RegDate = new PropertyChangedEventArgs(nameof(RegDate));
        public static readonly PropertyChangedEventArgs StartDate = new PropertyChangedEventArgs(nameof(StartDate));
        public static readonly PropertyChangedEventArgs StartDateTime = new PropertyChangedEventArgs(nameof(StartDateTime));
        public static readonly PropertyChangedEventArgs Frequency = new PropertyChangedEventArgs(nameof(Frequency));
        /// <summary>
        /// The leading lower-case letter is kept as it stands, because the notice's PropertyName is
        /// the field name character for character.
        /// </summary>
        public static readonly PropertyChangedEventArgs lRegDate = new PropertyChangedEventArgs(nameof(lRegDate));
        public static readonly PropertyChangedEventArgs CheckState = new PropertyChangedEventArgs(nameof(CheckState));
        public static readonly PropertyChangedEventArgs EndPeriod = new PropertyChangedEventArgs(nameof(EndPeriod));
        public static readonly PropertyChangedEventArgs SIPId = new PropertyChangedEventArgs(nameof(SIPId));
        public static readonly PropertyChangedEventArgs Prevexecdate = new PropertyChangedEventArgs(nameof(Prevexecdate));
        public static readonly PropertyChangedEventArgs DueDate = new PropertyChangedEventArgs(nameof(DueDate));
        public static readonly PropertyChangedEventArgs ExecDate = new PropertyChangedEventArgs(nameof(ExecDate));
        public static readonly PropertyChangedEventArgs lPrevexecdate = new PropertyChangedEventArgs(nameof(lPrevexecdate));
        public static readonly PropertyChangedEventArgs lDueDate = new PropertyChangedEventArgs(nameof(lDueDate));
        public static readonly PropertyChangedEventArgs lExecDate = new PropertyChangedEventArgs(nameof(lExecDate));
        public static readonly PropertyChangedEventArgs Period = new PropertyChangedEventArgs(nameof(Period));
        public static readonly PropertyChangedEventArgs Exchange = new PropertyChangedEventArgs(nameof(Exchange));
        public static readonly PropertyChangedEventArgs TrdSym = new PropertyChangedEventArgs(nameof(TrdSym));
        public static readonly PropertyChangedEventArgs Token = new PropertyChangedEventArgs(nameof(Token));
        public static readonly PropertyChangedEventArgs Qty = new PropertyChangedEventArgs(nameof(Qty));
        public static readonly PropertyChangedEventArgs Price = new PropertyChangedEventArgs(nameof(Price));
        public static readonly PropertyChangedEventArgs Product = new PropertyChangedEventArgs(nameof(Product));
        /// <summary>
        /// scripinfo and ScripData are separate names, so a notice under one leaves bindings to the
        /// other unchanged.
        /// </summary>
        public static readonly PropertyChangedEventArgs scripinfo = new PropertyChangedEventArgs(nameof(scripinfo));
        public static readonly PropertyChangedEventArgs IsAmount = new PropertyChangedEventArgs(nameof(IsAmount));
        public static readonly PropertyChangedEventArgs IsQty = new PropertyChangedEventArgs(nameof(IsQty));
        public static readonly PropertyChangedEventArgs Status = new PropertyChangedEventArgs(nameof(Status));
        public static readonly PropertyChangedEventArgs IsResumed = new PropertyChangedEventArgs(nameof(IsResumed));
        /// <summary>
        /// None of these names is empty or null, so each notice refreshes one property only; WPF
        /// reads a null or empty name as a change to all of them.
        /// </summary>
        public static readonly PropertyChangedEventArgs ScripData = new PropertyChangedEventArgs(nameof(ScripData));
    }
}
