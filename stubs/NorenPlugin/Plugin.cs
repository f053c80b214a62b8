// Stand-in for the Noren terminal's plug-in SDK (assembly NorenPlugin): the contracts between the terminal and a plug-in,
// with only the members the EquitySIP plug-in and its example host use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using ProtoBuf;

namespace NorenPlugin
{
    public interface IUFTPlugin
    {
        IUFTActions uftActions { get; set; }
        IOrderApi GetOrderApi { get; set; }
        INorenApi GetNorenApi { get; set; }
        IReqApi GetRequestApi { get; set; }
        IUFTDb uftDb { get; set; }
        string PluggerCaption { get; }
        BitmapImage PluginBitmap { get; }
        object GetPlugger();
    }

    public class PluginParameters
    {
    }

    public interface IOrderApi
    {
    }

    public interface IReqApi
    {
    }

    public interface IUFTDb
    {
        List<ScripData> GetScrips(string exchange);
    }

    public abstract class PluginInfo
    {
        public abstract string Name { get; }
        public abstract Version Version { get; }
        public string NorenPluginVersion { get; set; }
    }

    public static class ApplicationDetails
    {
        public static Version NorenPluginVersion => typeof(ApplicationDetails).Assembly.GetName().Version;
    }

    public interface IUFTActions
    {
        void ShowMessageBox(Window owner, string caption, string message, ApiConstants.IconType icon);
        int ShowMessageBoxDailog(Window owner, string caption, string message, ApiConstants.MsgBoxButtons buttons);
        void AddLog(string message, string details, ApiConstants.LogMsgType type);
        void NPlugShow_DebugMessage(Exception exception);
        void InvokeWindow(WindowBase window, bool modal, object[] args = null);
        int GetUserPrivilege();
        List<string> GetAccountIds();
        string GetLoggedInUser();
        string GetProdUiAliasName(string product);
        ScripData GetScripInfoFrmToken(string exchange, string token);
        object GetWatchProperty(string key, string property, DataType type);
        void AddWatchFromPlugin(Action<MwItem> onUpdate, string exchange, string token, int watcherId, bool snapshot);
        Dictionary<string, string> get_AllMsgs();
        IUFTDb GetDataBase();
    }

    public delegate void OnResponse(IExtensible Response, bool IsEndofResp, byte[] EchoBack, byte[] Payload);

    public interface INorenApi
    {
        void NorenApi_RegisterRequest(string key, NorenApiResponse response, string endPoint);
        void NorenApi_SendRequest(string description, string endPoint, string key, byte[] data, byte[] echoBack);
        string GetRequestEndPoint();
        string GetUserId();
        string GetBrokerId();
        void Noren_AddToLog(string message, string details = "");
    }

    // A registered answer handler: decodes each message of an answer into its type before the plug-in's callback sees it.
    public abstract class NorenApiResponse
    {
        public abstract void OnAnswer(byte[] payload, bool isEndOfResponse, byte[] echoBack);
    }

    public class NorenApiResponse<T> : NorenApiResponse where T : IExtensible
    {
        private readonly OnResponse callback;

        public NorenApiResponse(OnResponse callback)
        {
            this.callback = callback;
        }

        public override void OnAnswer(byte[] payload, bool isEndOfResponse, byte[] echoBack)
        {
            var message = isEndOfResponse ? default(T) : Serializer.Deserialize<T>(new MemoryStream(payload));
            callback(message, isEndOfResponse, echoBack, payload);
        }
    }
}
