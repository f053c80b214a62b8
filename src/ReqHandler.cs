/*
 * Builds and sends the equity SIP requests: placing, modifying, cancelling, pausing and resuming a
 * SIP, and fetching one SIP, the open and closed SIP lists and a SIP's order history. Each method
 * follows the same sequence. It registers the caller's callback with the shared NorenApi under a
 * request-type constant and the request endpoint, fills a protobuf message, serializes it with
 * EquityUtils.ProtoSerialize, and sends it to that same endpoint. The NorenApiResponse<T> wrapper
 * chosen at registration fixes how each reply is decoded. Several requests also stamp the current
 * time, split into whole seconds and a nanosecond part, and name the sender by user and broker id.
 */
using System;
using System.Text;

using NorenPlugin;
using OmsProtos;
using static EquitySipPlugin.EquitySipConstants;



namespace EquitySipPlugin
{
    /// <summary>
    /// Holds no state of its own. Every method returns true once the request has been handed to
    /// NorenApi_SendRequest, so the return value says nothing about the server's answer.
    /// </summary>
    public static class ReqHandler
    {
        /// <summary>
        /// Sends the caller's SIPDetails unchanged, with no header bytes, and expects a SIPAck
        /// reply.
        /// </summary>
        public static bool PlaceSipBasket(OnResponse OnGetPlceBasketResponse, SIPDetails sipdetails)
        {

            // The callback is wrapped to decode the reply as SIPAck and is registered under the
            // same request type and endpoint that the send below uses.
            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_PLACE_EQUITY_SIP, new NorenApiResponse<SIPAck>(OnGetPlceBasketResponse), EquitySipPluginStores.NorenApi.GetRequestEndPoint());
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPDetails>(sipdetails);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Place Equity Sip", EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_PLACE_EQUITY_SIP, plb_data, null);
            return true;
        }

        public static bool PlaceModifySipBasket(OnResponse OnGetPlceBasketResponse, SIPDetails sipdetails)
        {

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_PLACE_MODIFY_SIP, new NorenApiResponse<SIPAck>(OnGetPlceBasketResponse), EquitySipPluginStores.NorenApi.GetRequestEndPoint());
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPDetails>(sipdetails);
            // The header carries the SIP id as ASCII decimal text, so id 42 becomes the bytes of
            // "42". sipdetails._Internal must therefore be set before this call.
            byte[] plb_headerdata = Encoding.ASCII.GetBytes(sipdetails._Internal.Sipid.ToString());
            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Modify Equity Sip", EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_PLACE_MODIFY_SIP, plb_data,plb_headerdata);
            return true;
        }

        public static bool GetSipBasketDetails(OnResponse OnGetSipBasketDetails, UInt64 SipId)
        {
            Int64 unixTimestamp = 0;
            Int64 timeStampMilliSecs = 0;
            SIPAck req = new SIPAck();

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_GET_SIP_DETAILS, new NorenApiResponse<SIPDetails>(OnGetSipBasketDetails), EquitySipPluginStores.NorenApi.GetRequestEndPoint());

            // Casting the local DateTime to DateTimeOffset applies the local offset, so the result
            // counts milliseconds since the Unix epoch in UTC.
            timeStampMilliSecs = ((DateTimeOffset)DateTime.Now).ToUnixTimeMilliseconds();
            unixTimestamp = timeStampMilliSecs / 1000;
            // Keeps only the digits after the seconds part, which are the last three millisecond
            // digits, and scales them to nanoseconds. For 12345678 ms the seconds are 12345, the
            // remaining text "678" parses to 678, and the result is 678000000.
            timeStampMilliSecs = (Int64.Parse(timeStampMilliSecs.ToString().Substring(unixTimestamp.ToString().Length))) * 1000000;

            // The id list holds exactly this one SIP.
            req.Sipids = new UInt64[1];
            req.Sipids[0] = SipId;
            req.NorenTimeStamp = (UInt64)unixTimestamp;
            req.NorenNsecs = (UInt64)timeStampMilliSecs;
            req.SrcUserId = EquitySipPluginStores.NorenApi.GetUserId();
            req.SrcBrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            // Same ASCII decimal id header as in PlaceModifySipBasket.
            byte[] plb_headerdata = Encoding.ASCII.GetBytes(SipId.ToString());
          
            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Get SIP Details :" + SipId.ToString(), EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_GET_SIP_DETAILS, plb_data,plb_headerdata);
            return true;
        }

        /// <summary>
        /// Builds the same request as GetSipBasketDetails: one id, timestamp and sender ids. It is
        /// registered under the cancel type with a SIPAck reply and is sent without header bytes.
        /// </summary>
        public static bool SendCancelSip(OnResponse OnCancelSip, UInt64 SipId)
        {
            Int64 unixTimestamp = 0;
            Int64 timeStampMilliSecs = 0;
            SIPAck req = new SIPAck();

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_CANCEL_SIP, new NorenApiResponse<SIPAck>(OnCancelSip), EquitySipPluginStores.NorenApi.GetRequestEndPoint());

            // Same seconds and nanosecond split as in GetSipBasketDetails, e.g. 12345678 ms gives
            // 12345 and 678000000.
            timeStampMilliSecs = ((DateTimeOffset)DateTime.Now).ToUnixTimeMilliseconds();
            unixTimestamp = timeStampMilliSecs / 1000;
            timeStampMilliSecs = (Int64.Parse(timeStampMilliSecs.ToString().Substring(unixTimestamp.ToString().Length))) * 1000000;

            req.Sipids = new UInt64[1];
            req.Sipids[0] = SipId;
            req.NorenTimeStamp = (UInt64)unixTimestamp;
            req.NorenNsecs = (UInt64)timeStampMilliSecs;
            req.SrcUserId = EquitySipPluginStores.NorenApi.GetUserId();
            req.SrcBrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Cancel SIP :" + SipId.ToString(), EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_CANCEL_SIP, plb_data, null);
            return true;
        }

        /// <summary>
        /// Asks for the SIP list without a timestamp or sender ids. The privilege level passed in
        /// decides which id field scopes the request.
        /// </summary>
        public static bool GetSipOrdersOnRecovery(OnResponse OnGetSipsRecoveryResponse, int UserPrev)
        {
            SIPAck req = new SIPAck();

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_GET_SIP_LIST, new NorenApiResponse<SIPAck>(OnGetSipsRecoveryResponse), EquitySipPluginStores.NorenApi.GetRequestEndPoint());

            // Privilege 1 or 2 scopes the list by broker, 3 or 4 by the logged-in user, and
            // UserPrivilege.Client by the first account id from uftactions. Any other value leaves
            // all three fields unset.
            if (UserPrev == 1 || UserPrev == 2)
            {
                req.BrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            }
            else if (UserPrev == 3 || UserPrev == 4)
            {
                req.UserId = EquitySipPluginStores.NorenApi.GetUserId();
            }
            else if (UserPrev == UserPrivilege.Client)
            {
                req.AcctId = EquitySipPluginStores.uftactions.GetAccountIds()[0];
            }

            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Get  Sip List ", EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_GET_SIP_LIST, plb_data, null);

            return true;
        }

        /// <summary>
        /// Unlike GetSipOrdersOnRecovery, this stamps the time and sender ids and registers the
        /// reply to be decoded as ByteFields.
        /// </summary>
        public static bool GetSipOrdersDetailsOnRecovery(OnResponse OnGetSipsRecoveryResponse, int UserPrev)
        {
            Int64 unixTimestamp = 0;
            Int64 timeStampMilliSecs = 0;
            SIPAck req = new SIPAck();

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_GET_SIP_LIST_DETAILS, new NorenApiResponse<ByteFields>(OnGetSipsRecoveryResponse), EquitySipPluginStores.NorenApi.GetRequestEndPoint());

            timeStampMilliSecs = ((DateTimeOffset)DateTime.Now).ToUnixTimeMilliseconds();
            unixTimestamp = timeStampMilliSecs / 1000;
            timeStampMilliSecs = (Int64.Parse(timeStampMilliSecs.ToString().Substring(unixTimestamp.ToString().Length))) * 1000000;

            // Only privilege 2 scopes by broker here, whereas the plain list request also accepts
            // 1.
            if (UserPrev == 2)
            {
                req.BrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            }
            else if (UserPrev == 3 || UserPrev == 4)
            {
                req.UserId = EquitySipPluginStores.NorenApi.GetUserId();
            }
            else if (UserPrev == UserPrivilege.Client)
            {
                req.AcctId = EquitySipPluginStores.uftactions.GetAccountIds()[0];
            }

            req.NorenTimeStamp = (UInt64)unixTimestamp;
            req.NorenNsecs = (UInt64)timeStampMilliSecs;
            // The sender ids are set for every privilege, independently of the scoping field
            // chosen above.
            req.SrcUserId = EquitySipPluginStores.NorenApi.GetUserId();
            req.SrcBrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Get Sip List Details", EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_GET_SIP_LIST_DETAILS, plb_data, null);

            return true;
        }

        /// <summary>
        /// Matches GetSipOrdersDetailsOnRecovery field for field. Only the request type constant
        /// and the log label differ, so closed SIPs come back through the same ByteFields reply
        /// path.
        /// </summary>
        public static bool GetClosedSipOrdersDetailsOnRecovery(OnResponse OnGetSipsRecoveryResponse, int UserPrev)
        {
            Int64 unixTimestamp = 0;
            Int64 timeStampMilliSecs = 0;
            SIPAck req = new SIPAck();

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_GET_CLOSED_SIP_LIST_DETAILS, new NorenApiResponse<ByteFields>(OnGetSipsRecoveryResponse), EquitySipPluginStores.NorenApi.GetRequestEndPoint());

            timeStampMilliSecs = ((DateTimeOffset)DateTime.Now).ToUnixTimeMilliseconds();
            unixTimestamp = timeStampMilliSecs / 1000;
            timeStampMilliSecs = (Int64.Parse(timeStampMilliSecs.ToString().Substring(unixTimestamp.ToString().Length))) * 1000000;

            if (UserPrev == 2)
            {
                req.BrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            }
            else if (UserPrev == 3 || UserPrev == 4)
            {
                req.UserId = EquitySipPluginStores.NorenApi.GetUserId();
            }
            else if (UserPrev == UserPrivilege.Client)
            {
                req.AcctId = EquitySipPluginStores.uftactions.GetAccountIds()[0];
            }

            req.NorenTimeStamp = (UInt64)unixTimestamp;
            req.NorenNsecs = (UInt64)timeStampMilliSecs;
            req.SrcUserId = EquitySipPluginStores.NorenApi.GetUserId();
            req.SrcBrokerId = EquitySipPluginStores.NorenApi.GetBrokerId();
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Get Closed Sip List Details", EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_GET_CLOSED_SIP_LIST_DETAILS, plb_data, null);

            return true;
        }

        /// <summary>
        /// Takes the SIP id as text and converts it with GeneralConvertor.GetULongValue. It expects
        /// a SafBroadcastParams reply and sets no timestamp or sender ids.
        /// </summary>
        public static bool GetSipOrderHistory(OnResponse OnGetSipOrderHistory, string strSipId)
        {
            ReportGet req = new ReportGet();
            req.Sipid = GeneralConvertor.GetULongValue(strSipId);

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_GET_SIP_ORDHISTORY, new NorenApiResponse<SafBroadcastParams>(OnGetSipOrderHistory), EquitySipPluginStores.NorenApi.GetRequestEndPoint());
            byte[] plb_data = EquityUtils.ProtoSerialize<ReportGet>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Get Order History Details for : " + strSipId, EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_GET_SIP_ORDHISTORY, plb_data, null);

            return true;
        }

        /// <summary>
        /// The parameter order is id first and callback second, the reverse of the other methods.
        /// Only the SIP id is set in the SIPAck.
        /// </summary>
        public static bool SendPauseSipRequest(string SipId, OnResponse OnSipPauseResponse)
        {
            SIPAck req = new SIPAck();
            req.Sipids = new UInt64[1];
            req.Sipids[0] = GeneralConvertor.GetULongValue(SipId);
            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_PAUSESIP, new NorenApiResponse<SIPAck>(OnSipPauseResponse), EquitySipPluginStores.NorenApi.GetRequestEndPoint());
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Pause SIP : " + SipId, EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_PAUSESIP, plb_data, null);

            return true;
        }

        /// <summary>
        /// Identical to SendPauseSipRequest except for the request type and the log label.
        /// </summary>
        public static bool SendResumeSipRequest(string SipId, OnResponse onResumesipResp)
        {
            SIPAck req = new SIPAck();
            req.Sipids = new UInt64[1];
            req.Sipids[0] = GeneralConvertor.GetULongValue(SipId);

            EquitySipPluginStores.NorenApi.NorenApi_RegisterRequest(NORENUI_RESUMESIP, new NorenApiResponse<SIPAck>(onResumesipResp), EquitySipPluginStores.NorenApi.GetRequestEndPoint());
            byte[] plb_data = EquityUtils.ProtoSerialize<SIPAck>(req);

            EquitySipPluginStores.NorenApi.NorenApi_SendRequest("Resume SIP : " + SipId, EquitySipPluginStores.NorenApi.GetRequestEndPoint(), NORENUI_RESUMESIP, plb_data, null);

            return true;
        }
    }
}
