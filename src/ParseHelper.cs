/*
 * Talks to a Parse-style REST backend over BestHTTP: Connect registers a generated account on
 * first run or logs in otherwise, keeping the session token and user id. Registration follows up
 * with a device installation post whose completion raises OnLoggedIn. Other calls send daily
 * scores, fetch daily records and server time, and log finished games to both the backend and
 * Firebase Analytics. Initialize must run before any request so the base URL and key headers are
 * set.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using BestHTTP;
using System.Text;
using LitJson;

public class ParseHelper
{
    /// <summary>
    /// Static, and filled from the sessionToken of a login or registration reply.
    /// </summary>
    public static string SessionID;
    /// <summary>
    /// Called after a server-time reply has been stored in Timer.lastUpdated.
    /// </summary>
    public static TimeFinished timeFinished;
    public string applicationId;
    public string clientKey;
    public string devUrl;
    public string prodUrl;
    public string requestUrl;
    public string productzUrl;


    public delegate void LoggedInHander();
    public event LoggedInHander OnLoggedIn;

    public delegate void TimeFinished();

    private static ParseHelper _instance;

    private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

    private ParseHelper()
    {
    }

    /// <summary>
    /// Created lazily on first access; the private constructor makes this the only way to obtain an
    /// instance.
    /// </summary>
    public static ParseHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ParseHelper();
            }

            return _instance;
        }
    }

    public void Initialize()
    {
        applicationId = "YOUR_PARSE_APPLICATION_ID";
        clientKey = "YOUR_PARSE_CLIENT_KEY";
        // An environment variable overrides the base URL; every path in ParseUrls is appended to
        // it.
        requestUrl = Environment.GetEnvironmentVariable("SUDOKU_SERVER_URL") ?? "https://api.puzzle-backend.example/1";

    }

    public static string Base64Encode(string plainText)
    {
        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    /// <summary>
    /// Throws FormatException when the input is not valid Base64.
    /// </summary>
    public static string Base64Decode(string base64EncodedData)
    {
        var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
        return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
    }

    /// <summary>
    /// Builds the string one character at a time from cryptographic random bytes; a length of 0
    /// returns an empty string.
    /// </summary>
    public static string GetRandomString( int length )
    {
        string s = "0123456789abcdefghijklmnopqrstuvwxABCDEFGHIJKLMNOPQRSTUVWXYZ";
        string r = string.Empty;
        byte[] buffer = new byte[1];
        // With 60 characters, limit is 256 - 16 = 240; bytes 240 to 255 are redrawn so each
        // character maps to exactly four byte values and none is favored. For example, byte 75
        // gives 75 % 60 = 15, the letter f.
        int limit = 256 - 256 % s.Length;

        for (int i = 0; i < length; i++) 
		{
			int random;
			do
			{
				rng.GetBytes(buffer);
				random = buffer[0];
			} while (random >= limit);
			r += s[random % s.Length];
        }

        return r;
    }

    /// <summary>
    /// Each backend call goes through here so the client key, application id, per-device
    /// installation id and JSON content type are attached; callers set the method and body.
    /// </summary>
    public BestHTTP.HTTPRequest GenerateRequest(string Url, OnRequestFinishedDelegate myDelegate)
    {
        var request = new BestHTTP.HTTPRequest(new Uri(Url), myDelegate);
        request.SetHeader("X-Parse-Client-Key", clientKey);
        request.SetHeader("X-Parse-Application-Id", applicationId);
        request.SetHeader("X-Parse-Installation-Id", SystemInfo.deviceUniqueIdentifier);
        request.SetHeader("X-Parse-Revocable-Session", "1");
        request.SetHeader("Content-Type", "application/json");
        return request;
    }

    /// <summary>
    /// The registered flag in PlayerPrefs picks the path, and it is set only after a successful
    /// registration reply, so an unfinished registration is tried again on the next Connect.
    /// </summary>
    public void Connect()
    {
        if( PlayerPrefsManager.IsItFirst() )
        {
            Register();
        }else
        {
            Login();
        }
    }

    public void Login()
    {
        string Url = requestUrl + ParseUrls.LOGIN;
        HTTPRequest request = GenerateRequest(Url, onLoginRequestFinished);
        request.MethodType = BestHTTP.HTTPMethods.Post;
        // Built by concatenation; the credentials PlayerPrefsManager generates are letters and
        // digits only.
        string json = @"{
            ""username"":""" + PlayerPrefsManager.GetUserName() + @""",
            ""password"":""" + PlayerPrefsManager.GetPassword() + @"""
        }";
        request.RawData = System.Text.Encoding.UTF8.GetBytes(json);
        request.Send();
    }

    void onLoginRequestFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        JsonData data = JsonMapper.ToObject(response.DataAsText);
        // Error code 101 falls back to Register; a reply with sessionToken stores the session and
        // user id, and any other reply is ignored.
        if (data.Keys.Contains("code") && (int)data["code"] == 101)
        {
            Register();
        }else if (data.Keys.Contains("sessionToken"))
        {
            SessionID = data["sessionToken"].ToString();
            PlayerPrefsManager.SetUserID( data["objectId"].ToString() );
        }
    }

    public void Register()
    {
        var request = GenerateRequest(requestUrl + ParseUrls.USER, onRegisterRequestFinished);
        request.MethodType = BestHTTP.HTTPMethods.Post;

        string userName = PlayerPrefsManager.GetUserName();
        string password = PlayerPrefsManager.GetPassword();
        string name = "iso";

        string json = @"{
            ""username"":""" + userName + @""",
            ""password"":""" + password + @""",
            ""name"":""" + name + @""",
            ""language"":""" + Application.systemLanguage + @""",
            ""device_id"":""" + SystemInfo.deviceUniqueIdentifier + @"""
        }";

        request.RawData = System.Text.Encoding.UTF8.GetBytes(json);
        request.Send();
    }

    void onRegisterRequestFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        Debug.Log( response.Headers );
        JsonData data = JsonMapper.ToObject(response.DataAsText);
        // On success the registered flag is set first, so later Connect calls take the Login path,
        // and then the device installation is posted.
        if (data.Keys.Contains("sessionToken"))
        {
            PlayerPrefsManager.Registered();
            RegisterDevice();
            SessionID = data["sessionToken"].ToString();
            PlayerPrefsManager.SetUserID( data["objectId"].ToString() );
        }
        else if (data.Keys.Contains("code") && (int)data["code"] == 202)
        {
            // Code 202 replaces the stored username with a new random one and registers again,
            // repeating for as long as the server answers 202.
            Debug.Log("try again");
            PlayerPrefsManager.GenerateNewName();
            Register();
        }

    }

    void onUpdateUserRequestFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        Debug.Log( response.DataAsText );
    }

    /// <summary>
    /// DeviceModel's field names become the JSON keys through JsonMapper; deviceType stays "Unity
    /// Editor" unless the platform is Android or iPhone.
    /// </summary>
    public void RegisterDevice()
    {
        var request = GenerateRequest(requestUrl + ParseUrls.INSTALLATION, onDeviceRegisterRequestFinished);

        var device = new DeviceModel();

        device.appIdentifier = Application.identifier;
        device.installationId = SystemInfo.deviceUniqueIdentifier;
        device.appName = Application.productName;
        device.appVersion = Application.version;
        device.deviceType = "Unity Editor";

        if( Application.platform == RuntimePlatform.Android )
        {
            device.deviceType = "Android";
        }


        if( Application.platform == RuntimePlatform.IPhonePlayer ) 
        {
            device.deviceType = "ios";
        }

        device.timeZone = string.Empty;

        request.MethodType = BestHTTP.HTTPMethods.Post;
        request.RawData = System.Text.Encoding.UTF8.GetBytes( JsonMapper.ToJson( device ) );

        request.Send();
    }

    /// <summary>
    /// Raises OnLoggedIn whatever the reply contains; within this class it is raised only here,
    /// after a fresh registration.
    /// </summary>
    void onDeviceRegisterRequestFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        if( OnLoggedIn != null )
        {
            OnLoggedIn();
        }
    }

    public void SendDailyScore( float time , System.DateTime dateTime )
    {
        Debug.Log("send daily score");

        var request = GenerateRequest(requestUrl + ParseUrls.SEND_DAILY, onSendScoreRequestFinished);

        // The cast truncates, so 125.9 seconds is sent as 125.
        string score = ( (int)time ).ToString();

        // The invariant MM/dd/yyyy text is split into month, day and year parts, which are
        // reassembled below as year-month-day.
        string[] dt = dateTime.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture).Split(' ')[0].Replace( "/" , "-" ).Split('-');
        if( dt[0].Length == 1 )
        {
            dt[0] = "0" + dt[0];
        }

        string date = dt[2] + "-" + dt[0] + "-" + dt[1];

		string json = "{\n            \"language\":\"" + Application.systemLanguage.ToString().ToLower() +
			"\",\n            \"score\":" + score + ",\n            \"date\":\"" + date + "\",\n            \"userId\":\"" + PlayerPrefsManager.GetUserID() + "\"\n        }";

        request.RawData = System.Text.Encoding.UTF8.GetBytes( json );
        request.MethodType = BestHTTP.HTTPMethods.Post;

        request.Send();
    }

    public void onSendScoreRequestFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
    }


    public void GetDailyRecords()
    {
        var request = GenerateRequest(requestUrl + ParseUrls.GET_DAILY, onDailyRecordRequestFinished);
		// Sends a zero score and, as the date, the current local time formatted by the device
		// culture.
		string json = "{\n            \"language\":\"" + Application.systemLanguage.ToString().ToLower() +
			"\",\n            \"score\":\"0\",\n            \"date\":\"" + System.DateTime.Now.ToString() + "\",\n            \"userId\":\"" + PlayerPrefsManager.GetUserID() + "\",\n            \"userDetail\":\"\"\n        }";
        request.RawData = System.Text.Encoding.UTF8.GetBytes( json );
        request.MethodType = BestHTTP.HTTPMethods.Post;
        request.Send();
    }

    /// <summary>
    /// The result array is mapped onto DailyMenuItem objects, and CheckFutureLevel runs on them
    /// before the menu is rebuilt.
    /// </summary>
    public void onDailyRecordRequestFinished( HTTPRequest originalRequest, HTTPResponse response )
    {
        JsonData data = JsonMapper.ToObject(response.DataAsText);
        DailyMenuItem.dailyRecords = JsonMapper.ToObject<DailyMenuItem[]>(data["result"].ToJson());
        DailyMenuItem.CheckFutureLevel();
        MenuController.instance.buildDailyItems();
    }

    public void getServerTime()
    {
        var request = GenerateRequest(requestUrl + ParseUrls.GET_SERVER_TIME, onServerTimeRequestfinished);
        request.MethodType = BestHTTP.HTTPMethods.Post;
        request.Send();
    }

    /// <summary>
    /// Stores result.iso as text in Timer.lastUpdated before notifying timeFinished.
    /// </summary>
    void onServerTimeRequestfinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        JsonData data = JsonMapper.ToObject(response.DataAsText);

        Timer.lastUpdated = data["result"]["iso"].ToString();

        if (timeFinished != null)
            timeFinished();
    }

    public void logGameData(Difficulty difficulty , int lvl , int t)
    {
        Debug.Log("log game data");
        var request = GenerateRequest( requestUrl + ParseUrls.LOG_GAME_DATA , onLogGameDataRequestFinished);
        request.MethodType = BestHTTP.HTTPMethods.Post;

        // A Parse pointer object linking the result row to the stored user id in the _User class.
        User user = new User();
        user.__type = "Pointer";
        user.className = "_User";
        user.objectId = PlayerPrefsManager.GetUserID();

        GameResult result = new GameResult();

        result.Language = PlayerPrefsManager.GetLanguage();
        result.Difficulty = difficulty.ToString();
        result.Level = lvl;
        // Daily games are logged with level 0 whatever lvl was passed.
        if( difficulty == Difficulty.DAILY )
        {
            result.Level = 0;
        }

        result.time = t;

        result.user = user;

        // The analytics event is logged before the HTTP request is sent, from the same GameResult.
        logFirebase(result);

        string json = JsonMapper.ToJson(result);
        request.RawData = System.Text.Encoding.UTF8.GetBytes(json);
        request.Send();
    }

    /// <summary>
    /// Level and time are cast to long to use the integer Parameter overload.
    /// </summary>
    void logFirebase(GameResult result)
    {
        Firebase.Analytics.Parameter[] parameters = {
            new Firebase.Analytics.Parameter( "Language", result.Language ),
            new Firebase.Analytics.Parameter( "Difficulty", result.Difficulty.ToString() ),
            new Firebase.Analytics.Parameter( "Level", (long)result.Level ),
            new Firebase.Analytics.Parameter( "time", (long)result.time )
        };

        Firebase.Analytics.FirebaseAnalytics.LogEvent("Level_End", parameters);
    }

    void onLogGameDataRequestFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
    }
}

/// <summary>
/// Field names, including __type and className, are serialized as they stand into the request JSON,
/// so renaming them changes what the backend receives.
/// </summary>
public class User
{
    public string __type;
    public string className;
    public string objectId;
}
public class GameResult
{
    public User user;
    public string Language;
    public string Difficulty;
    public int Level;
    public int time;
}

/// <summary>
/// Serialized by JsonMapper in RegisterDevice, which sends timeZone empty.
/// </summary>
public class DeviceModel
{
    public string appIdentifier;
    public string installationId;
    public string appName;
    public string appVersion;
    public string deviceType;
    public string timeZone;

}
/// <summary>
/// Paths appended to requestUrl by each request method.
/// </summary>
public class ParseUrls
{
    public static string LOGIN = "/login";
    public static string USER = "/users";
    public static string INSTALLATION = "/installations";
    public static string GET_DAILY = "/functions/getDailyScores";
    public static string SEND_DAILY = "/functions/setDailyScore";
    public static string GET_SERVER_TIME = "/functions/getServerTime";
    public static string LOG_GAME_DATA = "/classes/gameResult";
}
