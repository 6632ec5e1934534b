/*
 * Builds a push-notification request as hand-assembled JSON text and posts it over HTTP.
 * SendPushNotification writes the top-level object. It calls GetData, GetContents, GetUsersTokens
 * and GetFilters, each of which returns a JSON fragment that is pasted in by string formatting,
 * and Json escapes the free texts on the way. The nested classes carry the input:
 * PushNotificationInfo holds credentials, message, audience and payload, FilterInfo holds one
 * audience condition, and PushNotificationDataInfo holds the data block with its task list.
 * GetProjectUserFilter and GetProjectPriorityFilter return ready-made two-condition lists for the
 * Filters property.
 */
using ServerZeroCore.EntityObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

namespace ServerZeroCore.BusinessLayer
{
    public class CLS_PushNotifications
    {
        /// <summary>
        /// Input for one send. App_Id and Message are always written, while UsersTokens and Filters
        /// are each written only when they are non-null and non-empty, and both may go into the
        /// same request.
        /// </summary>
        public class PushNotificationInfo
        {
            /// <summary>
            /// Sent as is after "Basic " in the Authorization header.
            /// </summary>
            public string Authorization { get; set; }
            public string App_Id { get; set; }
            public string Message { get; set; }
            /// <summary>
            /// Neither this nor its Tasks list may be null, because GetData reads both without
            /// checks.
            /// </summary>
            public PushNotificationDataInfo DataInfo { get; set; }
            public List<string> UsersTokens { get; set; }
            public List<FilterInfo> Filters { get; set; }
        }
        /// <summary>
        /// One condition for the filters array. Field, Key and Relation are written unescaped, and
        /// only Value passes through Json.
        /// </summary>
        public class FilterInfo
        {
            /// <summary>
            /// Defaults the operator to AND. GetFilters upper-cases it when writing.
            /// </summary>
            public FilterInfo()
            {
                Operator = "AND";
            }
            public FilterInfo(string Operator)
            {
                this.Operator = Operator;
            }
            /// <summary>
            /// Written only as a separator object placed before this filter, so the first filter's
            /// operator never reaches the JSON.
            /// </summary>
            public string Operator { get; set; }
            public string Field { get; set; }
            public string Key { get; set; }
            public string Relation { get; set; }
            public string Value { get; set; }
        }
        public class PushNotificationDataInfo
        {
            public string Title { get; set; }
            public string Description { get; set; }
            public DateTime NotificationDate { get; set; }
            public string Priority { get; set; }
            /// <summary>
            /// Each entry becomes one object in the procesos array, and an empty list gives
            /// "procesos": [].
            /// </summary>
            public List<CLS_Bitacora_Info> Tasks { get; set; }
        }

        /// <summary>
        /// Builds the request body by string formatting. The free texts (app id, titles,
        /// descriptions, messages, priority, tokens, filter values) go in through Json, so a quote,
        /// backslash or line break in them keeps the JSON valid. Returns true or throws.
        /// </summary>
        public static bool SendPushNotification(PushNotificationInfo PushNotifInfo)
        {
            // The endpoint comes from the PushNotificationsUrl app setting and falls back to the
            // fixed URL when the key is absent.
            var request = WebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["PushNotificationsUrl"] ?? "https://onesignal.com/api/v1/notifications") as HttpWebRequest;

            request.KeepAlive = true;
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";

            request.Headers.Add("Authorization", $"Basic {PushNotifInfo.Authorization}");

            StringBuilder JSONtoSend = new StringBuilder();

            JSONtoSend.AppendLine("{");
            JSONtoSend.AppendFormat("\"app_id\": \"{0}\", {1}", Json(PushNotifInfo.App_Id), Environment.NewLine);
            JSONtoSend.AppendFormat("\"data\": {0}, {1}", GetData(PushNotifInfo.DataInfo), Environment.NewLine);
            JSONtoSend.AppendFormat("\"content_available\": true, {0}", Environment.NewLine);
            // No comma is written after contents here. Each optional block below starts with its
            // own comma, so the object stays valid whether none, one or both of them are added.
            JSONtoSend.AppendFormat("\"contents\": {0} ", GetContents(PushNotifInfo.Message));

            if (PushNotifInfo.UsersTokens != null && PushNotifInfo.UsersTokens.Count > 0)
            {
                JSONtoSend.AppendFormat(",{1}\"include_player_ids\": [{0}] {1}", GetUsersTokens(PushNotifInfo.UsersTokens), Environment.NewLine);
            }

            if (PushNotifInfo.Filters != null && PushNotifInfo.Filters.Count > 0)
            {
                JSONtoSend.AppendFormat(",{1}\"filters\": [{1}{0}] {1}", GetFilters(PushNotifInfo.Filters), Environment.NewLine);
            }

            JSONtoSend.AppendLine("}");

            // The body is encoded as UTF-8 to match the charset declared in ContentType.
            var utf8 = new UTF8Encoding();
            byte[] bytes = utf8.GetBytes(JSONtoSend.ToString());

            string responseContent = null;

            // The body must be fully written and the stream closed before GetResponse sends the
            // request and waits for the reply.
            using (var writer = request.GetRequestStream())
            {
                writer.Write(bytes, 0, bytes.Length);
            }

            // HttpWebRequest throws a WebException for non-success status codes, so those never
            // reach the check below.
            using (var response = request.GetResponse() as HttpWebResponse)
            {
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    responseContent = reader.ReadToEnd();
                }
            }

            // A success status can still carry an error list in the body. Any response containing
            // the text errors is raised as an exception whose message is the whole body.
            if (responseContent.Contains("errors"))
            {
                throw new Exception(responseContent);
            }

            return true;
        }
        /// <summary>
        /// Builds the data object. It first joins one object per task, then wraps them in the
        /// procesos array beside the title, description, date and priority.
        /// </summary>
        public static string GetData(PushNotificationDataInfo DataInfo)
        {
            StringBuilder Tasks = new StringBuilder();

            foreach (CLS_Bitacora_Info TaskInfo in DataInfo.Tasks)
            {
                // A comma is prepended only once something has been written, so the first task
                // gets none; tasks A and B give {A},{B}.
                if (!string.IsNullOrWhiteSpace(Tasks.ToString()))
                {
                    Tasks.Append(",");
                }
                Tasks.AppendLine("{");
                Tasks.AppendFormat("\"claveProgramacion\": \"{0}\",{1}", TaskInfo.ScheduledTaskKey, Environment.NewLine);
                Tasks.AppendFormat("\"tarea\": \"{0}\",{1}", TaskInfo.TaskKey, Environment.NewLine);
                Tasks.AppendFormat("\"nombre\": \"{0}\",{1}", TaskInfo.TaskType, Environment.NewLine);
                Tasks.AppendFormat("\"descripcion\": \"{0}\",{1}", Json(TaskInfo.Description), Environment.NewLine);
                Tasks.AppendFormat("\"periodicidad\": \"{0}\",{1}", TaskInfo.Periodicity, Environment.NewLine);
                // DateTime.ToString() uses the current culture's format, so this date text and
                // fechaNotificacion vary with the server's regional settings.
                Tasks.AppendFormat("\"ultimaVerificacion\": \"{0}\",{1}", TaskInfo.ExecutionDate.ToString(), Environment.NewLine);
                Tasks.AppendFormat("\"estatus\": \"{0}\",{1}", TaskInfo.Status, Environment.NewLine);
                Tasks.AppendFormat("\"modoEjecucion\": \"{0}\",{1}", TaskInfo.ExecutingMode, Environment.NewLine);
                Tasks.AppendFormat("\"mensaje\": \"{0}\",{1}", Json(TaskInfo.Message), Environment.NewLine);
                // bool.ToString() yields True or False. Lower-casing gives the JSON literals true
                // and false, which are written without quotes.
                Tasks.AppendFormat("\"tareaCorrecta\": {0} {1}", TaskInfo.Success.ToString().ToLower(), Environment.NewLine);
                Tasks.AppendLine("}");
            }

            StringBuilder JSONtoSend = new StringBuilder();

            JSONtoSend.AppendLine("{");
            JSONtoSend.AppendFormat("\"titulo\": \"{0}\",{1}", Json(DataInfo.Title), Environment.NewLine);
            JSONtoSend.AppendFormat("\"descripcion\": \"{0}\",{1}", Json(DataInfo.Description), Environment.NewLine);
            JSONtoSend.AppendFormat("\"fechaNotificacion\": \"{0}\",{1}", DataInfo.NotificationDate.ToString(), Environment.NewLine);
            JSONtoSend.AppendFormat("\"prioridad\": \"{0}\",{1}", Json(DataInfo.Priority), Environment.NewLine);
            JSONtoSend.AppendFormat("\"procesos\": [{0}]{1}", Tasks.ToString(), Environment.NewLine);
            JSONtoSend.AppendLine("}");

            return JSONtoSend.ToString();
        }
        /// <summary>
        /// Returns the tokens as quoted, comma-separated strings for the include_player_ids array,
        /// so tokens a and b give "a","b". It throws on null or empty, though SendPushNotification
        /// only calls it with at least one token.
        /// </summary>
        public static string GetUsersTokens(List<string> Tokens)
        {
            if (Tokens == null || Tokens.Count <= 0)
            {
                throw new Exception("No hay receptores definidos.");
            }

            StringBuilder UsersTokens = new StringBuilder();

            foreach (string Token in Tokens)
            {
                if (!string.IsNullOrWhiteSpace(UsersTokens.ToString()))
                {
                    UsersTokens.Append(",");
                }
                UsersTokens.AppendFormat("\"{0}\"", Json(Token));
            }

            return UsersTokens.ToString();
        }
        /// <summary>
        /// Returns a contents object with the same message under both the en and es keys.
        /// </summary>
        public static string GetContents(string message)
        {
            StringBuilder Contents = new StringBuilder();

            Contents.AppendLine("{");
            Contents.AppendFormat("\"en\": \"{0}\", {1}", Json(message), Environment.NewLine);
            Contents.AppendFormat("\"es\": \"{0}\"{1}", Json(message), Environment.NewLine);
            Contents.AppendLine("}");

            return Contents.ToString();
        }
        /// <summary>
        /// Returns the filter objects with an operator object between each pair. The caller adds
        /// the array brackets.
        /// </summary>
        public static string GetFilters(List<FilterInfo> Filters)
        {
            StringBuilder Result = new StringBuilder();

            foreach (FilterInfo Filter in Filters)
            {
                // Before every filter after the first, an operator object taken from that filter
                // is written. Filters P and U, with U.Operator "and", give {P},{"operator":
                // "AND"}, {U}.
                if (!string.IsNullOrWhiteSpace(Result.ToString()))
                {
                    Result.Append(",{");
                    Result.AppendFormat("\"operator\": \"{0}\"", Filter.Operator.ToUpper());
                    Result.AppendFormat("{0}, {1}", "}", Environment.NewLine);
                }

                StringBuilder CurrentFilter = new StringBuilder();

                CurrentFilter.AppendLine("{");
                CurrentFilter.AppendFormat("\"field\": \"{0}\", {1}", Filter.Field, Environment.NewLine);
                CurrentFilter.AppendFormat("\"key\": \"{0}\", {1}", Filter.Key, Environment.NewLine);
                CurrentFilter.AppendFormat("\"relation\": \"{0}\", {1}", Filter.Relation, Environment.NewLine);
                CurrentFilter.AppendFormat("\"value\": \"{0}\" {1}", Json(Filter.Value), Environment.NewLine);
                CurrentFilter.AppendLine("}");

                Result.Append(CurrentFilter);
            }

            return Result.ToString();
        }
        /// <summary>
        /// Two conditions that match devices tagged with both the given project and the given user.
        /// The project id is turned into text because every filter value is written as a JSON
        /// string.
        /// </summary>
        public static List<FilterInfo> GetProjectUserFilter(int projectId, string user)
        {
            return new List<FilterInfo>
            {
                new FilterInfo { Field = "tag", Key = "project", Relation = "=", Value = Convert.ToString(projectId) },
                new FilterInfo("AND") { Field = "tag", Key = "user", Relation = "=", Value = user }
            };
        }
        /// <summary>
        /// Same as GetProjectUserFilter, with the priority tag in place of the user tag.
        /// </summary>
        public static List<FilterInfo> GetProjectPriorityFilter(int projectId, int Priority)
        {
            return new List<FilterInfo>
            {
                new FilterInfo { Field = "tag", Key = "project", Relation = "=", Value = Convert.ToString(projectId) },
                new FilterInfo("AND") { Field = "tag", Key = "priority", Relation = "=", Value = Convert.ToString(Priority) }
            };
        }
        /// <summary>
        /// The text as it goes between the quotes of a JSON string.
        /// </summary>
        private static string Json(string Value)
        {
            // JavaScriptStringEncode is called without its add-quotes option, so callers write the
            // surrounding quotes themselves.
            return HttpUtility.JavaScriptStringEncode(Value);
        }
    }
}
