// Stand-in for Unity's WWW and WWWForm: file:// reads the file, http(s) goes through HttpClient with a
// short timeout (the request is finished when the constructor returns); a failure fills error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };

        byte[] m_Bytes = new byte[0];

        public readonly string url;
        public string error;
        public ThreadPriority threadPriority = ThreadPriority.Normal;

        public WWW(string url) : this(url, (byte[])null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            try
            {
                if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    m_Bytes = File.ReadAllBytes(url.Substring("file://".Length));
                else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    Fetch(postData);
                else
                    error = "unsupported URL";
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        void Fetch(byte[] postData)
        {
            HttpResponseMessage response;
            if (postData != null)
            {
                ByteArrayContent content = new ByteArrayContent(postData);
                content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                response = s_Client.PostAsync(url, content).GetAwaiter().GetResult();
            }
            else
            {
                response = s_Client.GetAsync(url).GetAwaiter().GetResult();
            }
            m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
                error = (int)response.StatusCode + " " + response.ReasonPhrase;
        }

        public bool isDone
        {
            get { return true; }
        }

        public float progress
        {
            get { return 1f; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        /// <summary>
        /// In this stub, any request without an error yields a new, empty AssetBundle, whatever
        /// bytes came back. Unity builds the bundle from the downloaded data.
        /// </summary>
        public AssetBundle assetBundle
        {
            get { return error == null ? new AssetBundle() : null; }
        }

        public void Dispose()
        {
        }

        public static string EscapeURL(string s)
        {
            return s == null ? null : Uri.EscapeDataString(s);
        }

        public static string UnEscapeURL(string s)
        {
            return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }

    public class WWWForm
    {
        readonly StringBuilder m_Data = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            if (m_Data.Length > 0)
                m_Data.Append('&');
            m_Data.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(m_Data.ToString()); }
        }
    }
}
