// Stand-in for the browser engine behind Mono's WebBrowser, which Debian no longer ships: it reads
// the page and takes its size from the body's style, but paints nothing.
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Services;
using System.Text.RegularExpressions;
using Mono.WebBrowser;

namespace Mono.WebKit
{
    /// <summary>
    /// The engine that Mono.WebBrowser.Manager creates when MONO_BROWSER_ENGINE is webkit.
    /// </summary>
    [Engine]
    public class WebBrowser : ContextBoundObject
    {
    }

    /// <summary>
    /// Hands out an Engine's proxy in place of a WebBrowser.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EngineAttribute : ProxyAttribute
    {
        public override MarshalByRefObject CreateInstance(Type serverType)
        {
            return (MarshalByRefObject)new Engine(serverType).GetTransparentProxy();
        }
    }

    /// <summary>
    /// One object that answers as the browser, its navigation, its document and the document's
    /// body, each call by its method name.
    /// </summary>
    public class Engine : RealProxy, IRemotingTypeInfo
    {
        private readonly Dictionary<string, Delegate> dicEvents = new Dictionary<string, Delegate>();
        private int iWidth = 0;
        private int iHeight = 0;

        public Engine(Type serverType) : base(serverType)
        {
        }

        public string TypeName { get; set; } = typeof(IWebBrowser).FullName;

        public bool CanCastTo(Type fromType, object o)
        {
            return true;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage oCall = (IMethodCallMessage)msg;
            if (msg is IConstructionCallMessage)
            {
                return EnterpriseServicesHelper.CreateConstructionReturnMessage((IConstructionCallMessage)msg, (MarshalByRefObject)GetTransparentProxy());
            }

            Type oReturnType = ((System.Reflection.MethodInfo)oCall.MethodBase).ReturnType;
            object oReturn = oReturnType.IsValueType && oReturnType != typeof(void) ? Activator.CreateInstance(oReturnType) : null;
            switch (oCall.MethodName)
            {
                case "Load":
                    oReturn = true;
                    break;
                case "get_Navigation":
                case "get_Document":
                case "get_Body":
                    oReturn = GetTransparentProxy();
                    break;
                case "get_ScrollWidth":
                    oReturn = iWidth;
                    break;
                case "get_ScrollHeight":
                    oReturn = iHeight;
                    break;
                case "Go":
                    Go((string)oCall.GetArg(0));
                    break;
                default:
                    if (oCall.MethodName.StartsWith("add_"))
                    {
                        dicEvents[oCall.MethodName.Substring(4)] = (Delegate)oCall.GetArg(0);
                    }
                    break;
            }
            return new ReturnMessage(oReturn, null, 0, oCall.LogicalCallContext, oCall);
        }

        /// <summary>
        /// Reads the page, takes its size from the body's style and tells the control it is loaded.
        /// </summary>
        private void Go(string strURL)
        {
            string strPage = new WebClient().DownloadString(strURL);
            string strBody = Regex.Match(strPage, "<body[^>]*>", RegexOptions.IgnoreCase).Value;
            int.TryParse(Regex.Match(strBody, @"(?<![-\w])width\s*:\s*(\d+)px").Groups[1].Value, out iWidth);
            int.TryParse(Regex.Match(strBody, @"(?<![-\w])height\s*:\s*(\d+)px").Groups[1].Value, out iHeight);
            Delegate oLoadFinished;
            if (dicEvents.TryGetValue("LoadFinished", out oLoadFinished))
            {
                oLoadFinished.DynamicInvoke(GetTransparentProxy(), new LoadFinishedEventArgs(strURL));
            }
        }
    }
}
