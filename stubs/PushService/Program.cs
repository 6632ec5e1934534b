// Stand-in for the push notification service that CLS_PushNotifications posts to: a small HTTP
// server that checks each notification, records it and answers with an id and recipient count.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace PushServiceStandIn
{
    /// <summary>
    /// Arguments: port, folder, API key. Accepts POST /api/v1/notifications on 127.0.0.1 and
    /// appends each accepted body as one line to received.jsonl in the folder.
    /// </summary>
    internal static class Program
    {
        const string NotificationsPath = "/api/v1/notifications";

        static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: PushServiceStandIn port folder key");
                Environment.Exit(2);
            }
            Directory.CreateDirectory(args[1]);
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{args[0]}/");
            listener.Start();
            Console.WriteLine($"PushServiceStandIn listening on http://127.0.0.1:{args[0]}{NotificationsPath}");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    int status = Handle(context.Request, args[1], args[2], out string reply);
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"request failed: {ex.Message}");
                }
            }
        }

        /// <summary>Checks path, Authorization header and body; returns the status and the JSON reply.</summary>
        static int Handle(HttpListenerRequest request, string folder, string key, out string reply)
        {
            if (request.HttpMethod != "POST" || request.Url.AbsolutePath.TrimEnd('/') != NotificationsPath)
            {
                return Error(404, $"Only POST {NotificationsPath} is served", out reply);
            }
            string authorization = request.Headers["Authorization"];
            if (authorization == null || !authorization.StartsWith("Basic "))
            {
                return Error(400, "Authorization header 'Basic <key>' is required", out reply);
            }
            if (authorization.Substring(6).Trim() != key)
            {
                return Error(401, "Invalid API key", out reply);
            }
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            Dictionary<string, object> json;
            try
            {
                json = new JavaScriptSerializer().DeserializeObject(body) as Dictionary<string, object>;
            }
            catch (Exception)
            {
                json = null;
            }
            if (json == null)
            {
                return Error(400, "Body is not a valid JSON object", out reply);
            }
            if (!json.TryGetValue("app_id", out object appId) || !(appId is string id) || id.Length == 0)
            {
                return Error(400, "app_id is required", out reply);
            }
            if (!json.TryGetValue("contents", out object contents) || !(contents is IDictionary))
            {
                return Error(400, "contents is required", out reply);
            }
            int recipients = 0;
            if (json.TryGetValue("include_player_ids", out object ids) && ids is IList list && list.Count > 0)
            {
                recipients = list.Count;
            }
            else if (json.TryGetValue("filters", out object filters) && filters is IList filterList && filterList.Count > 0)
            {
                recipients = 1;
            }
            if (recipients == 0)
            {
                return Error(400, "include_player_ids or filters is required", out reply);
            }
            File.AppendAllText(Path.Combine(folder, "received.jsonl"), body.Replace("\r", "").Replace("\n", "") + "\n");
            reply = $"{{\"id\":\"{Guid.NewGuid()}\",\"recipients\":{recipients}}}";
            return 200;
        }

        static int Error(int status, string message, out string reply)
        {
            reply = $"{{\"errors\":[\"{message}\"]}}";
            return status;
        }
    }
}
