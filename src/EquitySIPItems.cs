/*
 * Bindable data for one SIP and its instrument lines: EquitySIPItems holds identity, account,
 * date, period, status and order fields plus a ScripData collection of EquityScripItems, and each
 * EquityScripItems repeats the order fields for one instrument. Every setter compares the incoming
 * value with the stored one and returns at once when they match; otherwise it stores the value and
 * raises PropertyChanged through ObservableObject. Most setters raise twice, first with the
 * matching SipRow value and then with the property's own name as a literal, while the rest raise
 * only the SipRow value. Dates appear both as strings and as separate ulong fields, and nothing
 * here keeps the two forms in step.
 */
using System;
using DevExpress.Xpf.Core;
using NorenPlugin;
using ProtoBuf;

namespace EquitySipPlugin
{
    /// <summary>
    /// Listeners learn of changes only through the property setters. The fields declared public can
    /// also be assigned directly, which stores the value with no equality check and no
    /// PropertyChanged event, so bound views keep showing the old value.
    /// </summary>
    public class EquitySIPItems : ObservableObject
    {
        #region Declaration

        public string _sipname;
        public string _accid;
        public string _userid;
        public string _brokerid;
        public string _regdate;
        public string _startdate;
        private string _startdatetime;
        public string _frequency;
        private ulong _lregdate;
        public bool _checkstate;
        public int _endperiod;
        public string _sipid;
        public string _prevexecdate;
        public string _duedate;
        public string _execdate;
        private ulong _lprevexecdate;
        private ulong _lduedate;
        private ulong _lexecdate;
        public int _period;
        public string _exchange;
        private string _trdsym;
        private string _token;
        public string _qty;
        public string _price;
        private string _product;
        public NorenPlugin.ScripData _scripinfo;
        /// <summary>
        /// IsAmount starts true and IsQty false on a new item; the setters treat the two flags
        /// separately, so setting one never clears the other.
        /// </summary>
        public bool _isamount = true;
        public bool _isqty;
        public string _status;
        private bool _isResumed;
        #endregion

        #region Properties


        public string SipName
        {
            get
            {
                return _sipname;
            }
            set
            {
                // Ordinal comparison is case-sensitive, so a change of letter case alone counts as
                // a real change and raises events; assigning null over null returns here silently.
                if (string.Equals(_sipname, value, StringComparison.Ordinal))
                {
                    return;
                }
                _sipname = value;
                // The SipRow value is raised first and the literal name second, so a handler keyed
                // on either one hears every SipName change, once from each call.
                RaisePropertyChangedEvent(SipRow.SipName);

                RaisePropertyChangedEvent("SipName");
            }
        }

        public string AccId
        {
            get
            {
                return _accid;
            }
            set
            {
                if (string.Equals(_accid, value, StringComparison.Ordinal))
                {
                    return;
                }
                _accid = value;
                RaisePropertyChangedEvent(SipRow.AccId);

                RaisePropertyChangedEvent("AccId");
            }
        }


        public string UserId
        {
            get
            {
                return _userid;
            }
            set
            {
                if (string.Equals(_userid, value, StringComparison.Ordinal))
                {
                    return;
                }
                _userid = value;
                RaisePropertyChangedEvent(SipRow.UserId);

                RaisePropertyChangedEvent("UserId");
            }
        }

        public string BrokerId
        {
            get
            {
                return _brokerid;
            }
            set
            {
                if (string.Equals(_brokerid, value, StringComparison.Ordinal))
                {
                    return;
                }
                _brokerid = value;
                RaisePropertyChangedEvent(SipRow.BrokerId);

                RaisePropertyChangedEvent("BrokerId");
            }
        } 

        /// <summary>
        /// Stored as text only; assigning RegDate does not touch lRegDate, so code that needs both
        /// forms must set each one.
        /// </summary>
        public string RegDate
        {
            get
            {
                return _regdate;
            }
            set
            {
                if (string.Equals(_regdate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _regdate = value;
                RaisePropertyChangedEvent(SipRow.RegDate);

                RaisePropertyChangedEvent("RegDate");
            }
        }
        public string StartDate
        {
            get
            {
                return _startdate;
            }
            set
            {
                if (string.Equals(_startdate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _startdate = value;
                RaisePropertyChangedEvent(SipRow.StartDate);

                RaisePropertyChangedEvent("StartDate");
            }
        }

        /// <summary>
        /// Unlike StartDate, this setter raises only the SipRow value, with no second event under
        /// the literal name "StartDateTime".
        /// </summary>
        public string StartDateTime
        {
            get
            {
                return _startdatetime;
            }
            set
            {
                if (string.Equals(_startdatetime, value, StringComparison.Ordinal))
                {
                    return;
                }
                _startdatetime = value;
                RaisePropertyChangedEvent(SipRow.StartDateTime);

            }
        }



        public string Frequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                if (string.Equals(_frequency, value, StringComparison.Ordinal))
                {
                    return;
                }
                _frequency = value;
                RaisePropertyChangedEvent(SipRow.Frequency);

                RaisePropertyChangedEvent("Frequency");
            }
        }

        /// <summary>
        /// Holds a separate numeric registration value; like the other ulong date fields, it
        /// notifies only with its SipRow value.
        /// </summary>
        public ulong lRegDate
        {
            get
            {
                return _lregdate;
            }
            set
            {
                // A new item holds 0, so assigning 0 as the first value returns here and raises
                // nothing.
                if (_lregdate == value)
                {
                    return;
                }
                _lregdate = value;
                RaisePropertyChangedEvent(SipRow.lRegDate);

            }
        }
        /// <summary>
        /// Compared with ==, so re-setting the current state, for example checking an already
        /// checked row, raises no event.
        /// </summary>
        public bool CheckState
        {
            get
            {
                return _checkstate;
            }
            set
            {
                if (_checkstate == value)
                {
                    return;
                }
                _checkstate = value;
                RaisePropertyChangedEvent(SipRow.CheckState);

                RaisePropertyChangedEvent("CheckState");
            }
        }
        /// <summary>
        /// No range is enforced; zero, a negative value or any other int is stored and announced as
        /// given.
        /// </summary>
        public int EndPeriod
        {
            get
            {
                return _endperiod;
            }
            set
            {
                if (_endperiod == value)
                {
                    return;
                }
                _endperiod = value;
                RaisePropertyChangedEvent(SipRow.EndPeriod);

                RaisePropertyChangedEvent("EndPeriod");
            }
        }
        /// <summary>
        /// Text identifier; the setter only stores and announces it, with no format or uniqueness
        /// check.
        /// </summary>
        public string SIPId
        {
            get
            {
                return _sipid;
            }
            set
            {
                if (string.Equals(_sipid, value, StringComparison.Ordinal))
                {
                    return;
                }
                _sipid = value;
                RaisePropertyChangedEvent(SipRow.SIPId);

                RaisePropertyChangedEvent("SIPId");
            }
        }

        public string Prevexecdate
        {
            get
            {
                return _prevexecdate;
            }
            set
            {
                if (string.Equals(_prevexecdate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _prevexecdate = value;
                RaisePropertyChangedEvent(SipRow.Prevexecdate);

                RaisePropertyChangedEvent("Prevexecdate");
            }
        }

        /// <summary>
        /// Prevexecdate, DueDate and ExecDate are each kept as text beside their own ulong field
        /// below, and each setter updates only its own form.
        /// </summary>
        public string DueDate
        {
            get
            {
                return _duedate;
            }
            set
            {
                if (string.Equals(_duedate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _duedate = value;
                RaisePropertyChangedEvent(SipRow.DueDate);

                RaisePropertyChangedEvent("DueDate");
            }
        }


        public string ExecDate
        {
            get
            {
                return _execdate;
            }
            set
            {
                if (string.Equals(_execdate, value, StringComparison.Ordinal))
                {
                    return;
                }
                _execdate = value;
                RaisePropertyChangedEvent(SipRow.ExecDate);

                RaisePropertyChangedEvent("ExecDate");
            }
        }

        /// <summary>
        /// Numeric forms of the three date strings above; each raises only its SipRow value and
        /// starts at 0 on a new item.
        /// </summary>
        public ulong lPrevexecdate
        {
            get
            {
                return _lprevexecdate;
            }
            set
            {
                if (_lprevexecdate == value)
                {
                    return;
                }
                _lprevexecdate = value;
                RaisePropertyChangedEvent(SipRow.lPrevexecdate);

            }
        }

        public ulong lDueDate
        {
            get
            {
                return _lduedate;
            }
            set
            {
                if (_lduedate == value)
                {
                    return;
                }
                _lduedate = value;
                RaisePropertyChangedEvent(SipRow.lDueDate);

            }
        }

        public ulong lExecDate
        {
            get
            {
                return _lexecdate;
            }
            set
            {
                if (_lexecdate == value)
                {
                    return;
                }
                _lexecdate = value;
                RaisePropertyChangedEvent(SipRow.lExecDate);

            }
        }


        /// <summary>
        /// Period and EndPeriod are stored independently; nothing here checks that one stays within
        /// the other.
        /// </summary>
        public int Period
        {
            get
            {
                return _period;
            }
            set
            {
                if (_period == value)
                {
                    return;
                }
                _period = value;
                RaisePropertyChangedEvent(SipRow.Period);

                RaisePropertyChangedEvent("Period");
            }
        }
        public string Exchange
        {
            get
            {
                return _exchange;
            }
            set
            {
                if (string.Equals(_exchange, value, StringComparison.Ordinal))
                {
                    return;
                }
                _exchange = value;
                RaisePropertyChangedEvent(SipRow.Exchange);

                RaisePropertyChangedEvent("Exchange");
            }
        }
        /// <summary>
        /// TrdSym, Token and Product notify only with their SipRow values, never with the literal
        /// property names.
        /// </summary>
        public string TrdSym
        {
            get
            {
                return _trdsym;
            }
            set
            {
                if (string.Equals(_trdsym, value, StringComparison.Ordinal))
                {
                    return;
                }
                _trdsym = value;
                RaisePropertyChangedEvent(SipRow.TrdSym);

            }
        }
        public string Token
        {
            get
            {
                return _token;
            }
            set
            {
                if (string.Equals(_token, value, StringComparison.Ordinal))
                {
                    return;
                }
                _token = value;
                RaisePropertyChangedEvent(SipRow.Token);

            }
        }

        /// <summary>
        /// Kept as a string: the setter neither parses nor checks it, so empty, null or non-numeric
        /// text is stored and announced as given; Price below behaves the same way.
        /// </summary>
        public string Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                if (string.Equals(_qty, value, StringComparison.Ordinal))
                {
                    return;
                }
                _qty = value;
                RaisePropertyChangedEvent(SipRow.Qty);

                RaisePropertyChangedEvent("Qty");
            }
        }

        public string Price
        {
            get
            {
                return _price;
            }
            set
            {
                if (string.Equals(_price, value, StringComparison.Ordinal))
                {
                    return;
                }
                _price = value;
                RaisePropertyChangedEvent(SipRow.Price);

                RaisePropertyChangedEvent("Price");
            }
        }
        public string Product
        {
            get
            {
                return _product;
            }
            set
            {
                if (string.Equals(_product, value, StringComparison.Ordinal))
                {
                    return;
                }
                _product = value;
                RaisePropertyChangedEvent(SipRow.Product);

            }
        }

         /// <summary>
         /// The static object.Equals call treats two nulls as equal, and otherwise defers to the
         /// stored ScripData's Equals, which compares references unless that type overrides it;
         /// re-assigning the same instance raises nothing.
         /// </summary>
         public NorenPlugin.ScripData scripinfo
        {
            get
            {
                return _scripinfo;
            }
            set
            {
                if (Equals(_scripinfo, value))
                {
                    return;
                }
                _scripinfo = value;
                RaisePropertyChangedEvent(SipRow.scripinfo);
                RaisePropertyChangedEvent("scripinfo");
            }
        }

        public bool IsAmount
        {
            get
            {
                return _isamount;
            }
            set
            {
                if (_isamount == value)
                {
                    return;
                }
                _isamount = value;
                RaisePropertyChangedEvent(SipRow.IsAmount);

                RaisePropertyChangedEvent("IsAmount");
            }
        }
        public bool IsQty
        {
            get
            {
                return _isqty;
            }
            set
            {
                if (_isqty == value)
                {
                    return;
                }
                _isqty = value;
                RaisePropertyChangedEvent(SipRow.IsQty);

                RaisePropertyChangedEvent("IsQty");
            }
        }
        /// <summary>
        /// Any text is accepted; this class defines no set of allowed statuses and does not link
        /// Status to IsResumed.
        /// </summary>
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (string.Equals(_status, value, StringComparison.Ordinal))
                {
                    return;
                }
                _status = value;
                RaisePropertyChangedEvent(SipRow.Status);

                RaisePropertyChangedEvent("Status");
            }
        }
        /// <summary>
        /// Notifies only with its SipRow value; it starts false and is not derived from Status or
        /// any other member.
        /// </summary>
        public bool IsResumed
        {
            get
            {
                return _isResumed;
            }
            set
            {
                if (_isResumed == value)
                {
                    return;
                }
                _isResumed = value;
                RaisePropertyChangedEvent(SipRow.IsResumed);

            }
        }
        /// <summary>
        /// Initialised to an empty collection, so a new item never has a null ScripData unless a
        /// caller assigns null through the setter.
        /// </summary>
        private ObservableCollectionCore<EquityScripItems> _scripdata = new ObservableCollectionCore<EquityScripItems>();
        public ObservableCollectionCore<EquityScripItems> ScripData
        {
            get
            {
                return _scripdata;
            }
            set
            {
                // Only replacing the whole collection raises an event here, and only with the
                // SipRow value. Adding, removing or editing lines inside it bypasses this setter,
                // and each line's own property events come from that line, not from this object.
                if (Equals(_scripdata, value))
                {
                    return;
                }
                _scripdata = value;
                RaisePropertyChangedEvent(SipRow.ScripData);

            }
        }
        #endregion

    }

    /// <summary>
    /// One instrument line within a SIP's ScripData, with the same order members and setter pattern
    /// as the parent, including the same SipRow values, but with no identity, date, period or
    /// status members.
    /// </summary>
    public class EquityScripItems : ObservableObject
    {
        #region Declaration

        public string _exchange;
        private string _trdsym;
        private string _token;

        public string _qty;
        public string _price;
        private string _product;
        public NorenPlugin.ScripData _scripinfo;
        /// <summary>
        /// Same defaults as the parent: IsAmount is true and IsQty is false until a setter changes
        /// them.
        /// </summary>
        public bool _isamount = true;
        public bool _isqty;



        #endregion
        #region Properties
        public string Exchange
        {
            get
            {
                return _exchange;
            }
            set
            {
                if (string.Equals(_exchange, value, StringComparison.Ordinal))
                {
                    return;
                }
                _exchange = value;
                // The parent and the lines raise the same SipRow values and names, so a handler
                // shared by both must look at the sender to tell which object changed.
                RaisePropertyChangedEvent(SipRow.Exchange);

                RaisePropertyChangedEvent("Exchange");
            }
        }
        public string TrdSym
        {
            get
            {
                return _trdsym;
            }
            set
            {
                if (string.Equals(_trdsym, value, StringComparison.Ordinal))
                {
                    return;
                }
                _trdsym = value;
                // As in the parent, TrdSym, Token and Product raise only their SipRow values.
                RaisePropertyChangedEvent(SipRow.TrdSym);

            }
        }
        public string Token
        {
            get
            {
                return _token;
            }
            set
            {
                if (string.Equals(_token, value, StringComparison.Ordinal))
                {
                    return;
                }
                _token = value;
                RaisePropertyChangedEvent(SipRow.Token);

            }
        }

        public string Qty
        {
            get
            {
                return _qty;
            }
            set
            {
                if (string.Equals(_qty, value, StringComparison.Ordinal))
                {
                    return;
                }
                _qty = value;
                // Stored as text without parsing; an empty or null quantity is accepted.
                RaisePropertyChangedEvent(SipRow.Qty);

                RaisePropertyChangedEvent("Qty");
            }
        }

        public string Price
        {
            get
            {
                return _price;
            }
            set
            {
                if (string.Equals(_price, value, StringComparison.Ordinal))
                {
                    return;
                }
                _price = value;
                RaisePropertyChangedEvent(SipRow.Price);

                RaisePropertyChangedEvent("Price");
            }
        }
        public string Product
        {
            get
            {
                return _product;
            }
            set
            {
                if (string.Equals(_product, value, StringComparison.Ordinal))
                {
                    return;
                }
                _product = value;
                RaisePropertyChangedEvent(SipRow.Product);

            }
        }

        /// <summary>
        /// Compared with object.Equals as in the parent, so a new instance with equal content
        /// counts as a change unless ScripData overrides Equals.
        /// </summary>
        public NorenPlugin.ScripData scripinfo
        {
            get
            {
                return _scripinfo;
            }
            set
            {
                if (Equals(_scripinfo, value))
                {
                    return;
                }
                _scripinfo = value;
                RaisePropertyChangedEvent(SipRow.scripinfo);
                RaisePropertyChangedEvent("scripinfo");
            }
        }

        public bool IsAmount
        {
            get
            {
                return _isamount;
            }
            set
            {
                if (_isamount == value)
                {
                    return;
                }
                _isamount = value;
                RaisePropertyChangedEvent(SipRow.IsAmount);

                RaisePropertyChangedEvent("IsAmount");
            }
        }
        /// <summary>
        /// Setting IsQty leaves IsAmount untouched, so both flags can be true, or both false, at
        /// once.
        /// </summary>
        public bool IsQty
        {
            get
            {
                return _isqty;
            }
            set
            {
                if (_isqty == value)
                {
                    return;
                }
                _isqty = value;
                RaisePropertyChangedEvent(SipRow.IsQty);

                RaisePropertyChangedEvent("IsQty");
            }
        }

        #endregion
    }
}
