// Stand-in for the Parse .NET/Unity client SDK (namespace Parse), which NuGet does not serve: only the members the game
// calls, speaking Parse's REST protocol (POST/PUT/GET /classes/...) to a real Parse Server with HttpClient and System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
    public static class ParseClient
    {
        public struct Configuration
        {
            public string ApplicationId { get; set; }
            public string WindowsKey { get; set; }
            public string Server { get; set; }
        }

        private static readonly HttpClient mHttp = new HttpClient();
        private static Configuration mConfiguration;

        public static void Initialize(Configuration configuration)
        {
            mConfiguration = configuration;
        }

        // Sends one REST request ("classes/Name/id?..." under the server address) and returns the answer's JSON;
        // a failed connection or an error answer faults the task with a ParseException.
        internal static async Task<JsonElement> RequestAsync(HttpMethod method, string path, Dictionary<string, object> body)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, mConfiguration.Server.TrimEnd('/') + "/" + path);
            request.Headers.Add("X-Parse-Application-Id", mConfiguration.ApplicationId);
            if (!string.IsNullOrEmpty(mConfiguration.WindowsKey))
            {
                request.Headers.Add("X-Parse-Windows-Key", mConfiguration.WindowsKey);
            }
            if (body != null)
            {
                request.Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json");
            }

            HttpResponseMessage response;
            JsonElement json;
            try
            {
                response = await mHttp.SendAsync(request);
                json = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is JsonException)
            {
                throw new ParseException(ParseException.ConnectionFailed, e.Message, e);
            }
            if (!response.IsSuccessStatusCode)
            {
                int code = json.TryGetProperty("code", out JsonElement c) ? c.GetInt32() : ParseException.OtherCause;
                throw new ParseException(code, json.TryGetProperty("error", out JsonElement error) ? error.ToString() : response.ReasonPhrase);
            }
            return json;
        }
    }

    public class ParseException : Exception
    {
        public const int OtherCause = -1;
        public const int ConnectionFailed = 100;

        /// <summary>
        /// An int here. In the Parse SDK, Code has the ParseException.ErrorCode enum type, where
        /// OtherCause and ConnectionFailed are -1 and 100.
        /// </summary>
        public int Code { get; private set; }

        public ParseException(int code, string message, Exception cause = null) : base(message, cause)
        {
            Code = code;
        }
    }

    public class ParseObject
    {
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
        private readonly HashSet<string> mChanged = new HashSet<string>();

        public string ClassName { get; private set; }
        public string ObjectId { get; private set; }

        public ParseObject(string className)
        {
            ClassName = className;
        }

        internal ParseObject(string className, JsonElement json) : this(className)
        {
            foreach (JsonProperty property in json.EnumerateObject())
            {
                if (property.Name == "objectId")
                {
                    ObjectId = property.Value.GetString();
                }
                else
                {
                    // Every other field becomes a key, createdAt and updatedAt included. ToValue
                    // leaves objects and arrays, such as dates and pointers, as JsonElement. The
                    // SDK keeps those two fields as its CreatedAt and UpdatedAt properties and
                    // decodes dates and pointers to typed values.
                    mValues[property.Name] = ToValue(property.Value);
                }
            }
        }

        public object this[string key]
        {
            get { return mValues[key]; }
            set
            {
                mValues[key] = value;
                mChanged.Add(key);
            }
        }

        public T Get<T>(string key)
        {
            object value = mValues[key];
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className, new Dictionary<string, object>());
        }

        // Creates the row (POST, the server gives the ObjectId) or updates it (PUT) with the values set since the last save.
        public async Task SaveAsync()
        {
            Dictionary<string, object> changes = mChanged.ToDictionary(key => key, key => mValues[key]);
            string path = "classes/" + ClassName + (ObjectId == null ? "" : "/" + ObjectId);
            JsonElement answer = await ParseClient.RequestAsync(ObjectId == null ? HttpMethod.Post : HttpMethod.Put, path, changes);
            if (answer.TryGetProperty("objectId", out JsonElement id))
            {
                // Only the ObjectId is taken from the answer, whereas the SDK also records
                // createdAt or updatedAt after a save.
                ObjectId = id.GetString();
            }
            mChanged.Clear();
        }

        private static object ToValue(JsonElement json)
        {
            switch (json.ValueKind)
            {
                case JsonValueKind.String:
                    return json.GetString();
                case JsonValueKind.Number:
                    return json.TryGetInt64(out long number) ? number : json.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return json.GetBoolean();
                case JsonValueKind.Null:
                    return null;
                default:
                    return json.Clone();
            }
        }
    }

    // A query is never changed: each Where… gives a new one with the condition added to its "where" object.
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string mClassName;
        private readonly Dictionary<string, object> mWhere;

        internal ParseQuery(string className, Dictionary<string, object> where)
        {
            mClassName = className;
            mWhere = where;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            Dictionary<string, object> where = new Dictionary<string, object>(mWhere);
            where[key] = value;
            return new ParseQuery<T>(mClassName, where);
        }

        public ParseQuery<T> WhereNotEqualTo(string key, object value)
        {
            return WhereCondition(key, "$ne", value);
        }

        public ParseQuery<T> WhereGreaterThanOrEqualTo(string key, object value)
        {
            return WhereCondition(key, "$gte", value);
        }

        public ParseQuery<T> WhereLessThanOrEqualTo(string key, object value)
        {
            return WhereCondition(key, "$lte", value);
        }

        public async Task<IEnumerable<T>> FindAsync()
        {
            JsonElement answer = await ParseClient.RequestAsync(HttpMethod.Get, QueryPath(""), null);
            return answer.GetProperty("results").EnumerateArray().Select(row => (T)new ParseObject(mClassName, row)).ToList();
        }

        public async Task<int> CountAsync()
        {
            JsonElement answer = await ParseClient.RequestAsync(HttpMethod.Get, QueryPath("&count=1&limit=0"), null);
            return answer.GetProperty("count").GetInt32();
        }

        public async Task<T> GetAsync(string objectId)
        {
            JsonElement answer = await ParseClient.RequestAsync(HttpMethod.Get, "classes/" + mClassName + "/" + Uri.EscapeDataString(objectId), null);
            return (T)new ParseObject(mClassName, answer);
        }

        private ParseQuery<T> WhereCondition(string key, string condition, object value)
        {
            Dictionary<string, object> where = new Dictionary<string, object>(mWhere);
            object old;
            Dictionary<string, object> conditions = where.TryGetValue(key, out old) && old is Dictionary<string, object>
                ? new Dictionary<string, object>((Dictionary<string, object>)old) : new Dictionary<string, object>();
            conditions[condition] = value;
            where[key] = conditions;
            return new ParseQuery<T>(mClassName, where);
        }

        private string QueryPath(string options)
        {
            return "classes/" + mClassName + "?where=" + Uri.EscapeDataString(JsonSerializer.Serialize(mWhere)) + options;
        }
    }

    // The SDK's component that a scene carries with the keys; the game initialises the client through
    // CloudBattleDataKeeper.Init, so here it only holds them.
    public class ParseInitializeBehaviour : MonoBehaviour
    {
        public string applicationID;
        public string dotnetKey;
    }
}
