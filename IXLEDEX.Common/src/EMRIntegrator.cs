using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using NPOS.Types;
using NPOS.Types.EMRIntegrator;
using Newtonsoft.Json;
using NPOS.Types.MyStore;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.Common
{
    /// <summary>
    /// Each instance keeps its own configuration, request field and repeat counter. The token lives
    /// in the process-wide AppContext setting EMRTOKEN, so all instances reuse the same token, and
    /// a 4011 seen by any of them removes it for every instance.
    /// </summary>
    public class EMRIntegrator
    {
        #region Properties
        string errorMessage = "";
        string errorCode;
        /// <summary>
        /// Set to true by the token methods after a token request succeeds.
        /// </summary>
        bool _isTokenGenerated = false;
        /// <summary>
        /// Backing field for StoreCode; empty until LoadSettings or a caller sets it.
        /// </summary>
        private string _storeCode = string.Empty;
        /// <summary>
        /// Holds the HttpWebRequest built by the most recent direct request in this instance. Each
        /// method overwrites it before use, and CallAPI declares a local of the same name instead
        /// of using this field.
        /// </summary>
        HttpWebRequest request;
        /// <summary>
        /// Endpoint for every non-token request, built by LoadSettings from HostAddress plus
        /// storeId and enterpriseId query values. It stays empty until LoadSettings has run.
        /// </summary>
        string _baseURL = string.Empty;
        /// <summary>
        /// Guards LoadSettings, so the configuration is read only on the first call for this
        /// instance and later calls return without rereading EMRConfigDetails.
        /// </summary>
        private bool _isSettingsLoaded = false;
        /// <summary>
        /// Store information fetched by LoadSettings; its StoreId becomes StoreCode.
        /// </summary>
        MyStoreInfo _storeInfo;
        /// <summary>
        /// Counts how many 4011 repeats are currently nested. Each repeating method checks that the
        /// count is at most 2, increments it before calling itself and decrements it afterwards.
        /// Starting from 0, the depths 0, 1 and 2 may each repeat once, and a fourth consecutive
        /// 4011 ends the chain: one original request plus at most three repeats.
        /// </summary>
        int _tokenRetries = 0;
        #endregion

        #region Constructor

        /// <summary>
        /// Does nothing. LoadSettings has to be called before any operation, because until then the
        /// connection properties are null and Validate rejects every request.
        /// </summary>
        public EMRIntegrator()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Sent as storeId in the token request and in the update body. LoadSettings overwrites it
        /// with the store's id, and a value set after LoadSettings does not change _baseURL, which
        /// already contains the old store id.
        /// </summary>
        public string StoreCode
        {
            get
            {
                return _storeCode;
            }

            set
            {
                _storeCode = value;
            }
        }

        /// <summary>
        /// URL the token request is posted to. Like the other connection properties below it has a
        /// private setter, so only LoadSettings fills it, and Validate rejects a null or empty
        /// value.
        /// </summary>
        public string TokenHostAddress
        {
            get;
            private set;
        }

        /// <summary>
        /// Enterprise identifier, sent as enterpriseId in the token request body and in the query
        /// string of _baseURL.
        /// </summary>
        public string EnterpriseID
        {
            get;
            private set;
        }
        /// <summary>
        /// User name sent in the token request body.
        /// </summary>
        public string EMRUsername
        {
            get;
            private set;
        }
        /// <summary>
        /// Password sent in the token request body. The traced copies of that body and of the
        /// loaded configuration leave it out or mask it.
        /// </summary>
        public string EMRPassword
        {
            get;
            private set;
        }
        /// <summary>
        /// Base address of the business endpoint; LoadSettings appends the storeId and enterpriseId
        /// query string to it to form _baseURL.
        /// </summary>
        public string HostAddress
        {
            get;
            private set;
        }
        /// <summary>
        /// Request timeout in milliseconds, copied to HttpWebRequest.Timeout on most requests.
        /// LoadSettings sets it to 100000, that is 100 seconds, and callers may change it
        /// afterwards.
        /// </summary>
        public int TimeOut
        {
            get;
            set;
        }
        #endregion
        #region Private Functions

        /// <summary>
        /// Runs the same token flow as GenerateToken but reports only whether a token is available.
        /// It returns true after a new token has been stored in EMRTOKEN or when one is already
        /// cached. It returns false on invalid configuration, a non-2000 reply, an empty token or
        /// any exception, with the reason in returnString where one is known.
        /// </summary>
        private bool GenerateToken1(out string returnString)
        {
            returnString = "";
            String loyaltyToken = string.Empty;
            // Stops before any network traffic when a required setting is empty; returnString then
            // carries the numbered list built by Validate.
            if (!Validate(out returnString))
                return false;
            try
            {

                // A token is requested only when EMRTOKEN is absent. Once the 4011 handlers remove
                // that setting, the next call here fetches a fresh token.
                if (IsEMRTokenGenerated() == false)
                {
                    string url = TokenHostAddress;
                    request = (HttpWebRequest)WebRequest.Create(url);


                    // Credentials and store identity are sent as one JSON object to
                    // TokenHostAddress, not to _baseURL.
                    var jSonData = new
                    {
                        username = EMRUsername,
                        password = EMRPassword,
                        storeId = StoreCode,
                        enterpriseId = EnterpriseID
                    };

                    var json = JsonConvert.SerializeObject(jSonData);
                    // Headers, method and timeout must be set before GetRequestStream is called,
                    // because HttpWebRequest refuses property changes once the request has
                    // started.
                    request.ContentType = "application/json";
                    request.Timeout = TimeOut;
                    request.Method = "POST";
                    request.Timeout = TimeOut;

                    // Serializes a second object without the password field, so the trace file
                    // never receives the credential.
                    Trace("Request JSON : " + JsonConvert.SerializeObject(new { username = EMRUsername, storeId = StoreCode, enterpriseId = EnterpriseID }));

                    // Disposing the writer flushes and closes the request stream, which has to
                    // happen before GetResponse sends the request.
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(json);
                    }

                    var httpResponse = string.Empty;
                    // GetResponse throws WebException for a non-success HTTP status. That case
                    // skips the parsing below and lands in the catch, which reports the exception
                    // message.
                    using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                    {
                        httpResponse = streamReader.ReadToEnd();
                        // The reply is parsed loosely as a dictionary. A nested object comes back
                        // as a Json.NET token, so Convert.ToString turns it back into JSON text
                        // for a second parse.
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                        result.TryGetValue("status", out object status);
                        string Status = Convert.ToString(status);
                        Trace("status: " + Status);

                        // Any status text other than 2000 is treated as failure, including a
                        // missing status, which Convert.ToString turns into an empty string.
                        if (Status != "2000")
                        {
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                // The error value is an object of its own, parsed again to read
                                // errorCode and errorMessage. For example,
                                // {"errorCode":"101","errorMessage":"Bad login"} yields "Error
                                // code-101 Bad login".
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                                Trace("Could not generate the token. ");
                            }
                        }
                        else
                        {
                            // On success, data is expected to be a JSON array of row objects that
                            // Json.NET can load into a DataTable, with the token in the first
                            // column of the first row.
                            result.TryGetValue("data", out status);
                            string End = Convert.ToString(status);
                            var data = JsonConvert.DeserializeObject<DataTable>(End);
                            // For data [{"token":"abc"}], the first row's first cell gives "abc".
                            // An empty array leaves no row 0, and the resulting exception is
                            // caught below.
                            loyaltyToken = data.Rows[0][0].ToString();
                            _isTokenGenerated = true;
                            Trace("Token has been generated successfully. ");
                        }
                    }

                    // Only a non-empty token is cached. A failed request leaves EMRTOKEN absent,
                    // so the next call tries again instead of reusing a bad value.
                    if (!string.IsNullOrEmpty(loyaltyToken))
                    {
                        AppContext.AddSetting<string>("EMRTOKEN", loyaltyToken);
                        return true;
                    }
                    else
                    {
                        Trace("Token generation failed.");
                        return false;
                    }
                }
                else
                {
                    // Get the token from settings
                    var tok = AppContext.GetSetting<string>("EMRTOKEN");
                    return true;
                }
            }
            catch (Exception exception)
            {
                // Any failure, including network errors and unexpected JSON, is logged, and its
                // message is handed back to the caller.
                returnString = exception.Message;
                VeldeBex.Logger.LogError(exception);
                return false;
            }
        }
        /// <summary>
        /// Returns a bearer token for the business requests: the cached EMRTOKEN when present,
        /// otherwise a new one fetched from TokenHostAddress and cached. An empty string means
        /// failure, and returnString then holds the Validate list, the service's "Error code-" text
        /// or the exception message; callers test for empty to decide whether to continue.
        /// </summary>
        private string GenerateToken(out string returnString)
        {
            returnString = "";
            String loyaltyToken = string.Empty;
            string token = string.Empty;
            // On invalid configuration loyaltyToken is still empty here, so the method returns an
            // empty token and returnString carries the Validate message.
            if (!Validate(out returnString))
                return loyaltyToken;
            try
            {

                // The cached path needs no network call. The 4011 handlers remove EMRTOKEN so that
                // this branch is skipped on the next attempt.
                if (IsEMRTokenGenerated() == false)
                {
                    string url = TokenHostAddress;
                    request = (HttpWebRequest)WebRequest.Create(url);


                    var jSonData = new
                    {
                        username = EMRUsername,
                        password = EMRPassword,
                        storeId = StoreCode,
                        enterpriseId = EnterpriseID
                    };

                    // The full body, password included, is serialized for sending, while the trace
                    // below logs a separate object without the password.
                    var json = JsonConvert.SerializeObject(jSonData);
                    request.ContentType = "application/json";
                    request.Timeout = TimeOut;
                    request.Method = "POST";
                    request.Timeout = TimeOut;

                    Trace("Request JSON : " + JsonConvert.SerializeObject(new { username = EMRUsername, storeId = StoreCode, enterpriseId = EnterpriseID }));

                    // The body must be written and the stream closed before GetResponse, which
                    // sends the request and waits for the reply.
                    using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                    {
                        streamWriter.Write(json);
                    }

                    var httpResponse = string.Empty;
                    // An HTTP error status makes GetResponse throw WebException, which the general
                    // catch turns into an empty token plus the exception message.
                    using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                    {
                        httpResponse = streamReader.ReadToEnd();
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                        result.TryGetValue("status", out object status);
                        string Status = Convert.ToString(status);
                        Trace("status: " + Status);

                        // A reply without status, or with any status other than 2000, leaves token
                        // empty. If the reply also lacks an error object, returnString stays empty
                        // and the caller gets no reason.
                        if (Status != "2000")
                        {
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                // The error member is itself a JSON object, so its text is parsed
                                // again to pick out errorCode and errorMessage for the "Error
                                // code-" message.
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                                Trace("Could not generate the token. ");
                            }
                        }
                        else
                        {
                            result.TryGetValue("data", out status);
                            string End = Convert.ToString(status);
                            // data is expected to be an array of row objects. DataTable
                            // deserialization takes its columns from the first object, and the
                            // token is read from column 0 of row 0.
                            var data = JsonConvert.DeserializeObject<DataTable>(End);
                            token = data.Rows[0][0].ToString();
                            _isTokenGenerated = true;
                            Trace("Token has been generated successfully. ");
                        }
                    }

                    // A 2000 reply whose first cell is empty still counts as failure here and is
                    // not cached.
                    if (!string.IsNullOrEmpty(token))
                    {
                        // Caches the token process-wide under EMRTOKEN, where later calls, and
                        // other instances, pick it up through IsEMRTokenGenerated.
                        AppContext.AddSetting<string>("EMRTOKEN", token);
                        return token;
                    }
                    else
                    {
                        Trace("Token generation failed.");
                        return string.Empty;
                    }
                }
                else
                {
                    // Get the token from settings
                    var tok = AppContext.GetSetting<string>("EMRTOKEN");
                    // Returns the cached value without checking that it is still accepted. An
                    // expired token shows up later as status 4011 in the calling method, which
                    // then removes it.
                    return tok;
                }
            }
            catch (Exception exception)
            {
                // Any exception, such as a timeout, DNS failure or unexpected reply shape, yields
                // an empty token with the exception text in returnString.
                returnString = exception.Message;
                VeldeBex.Logger.LogError(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes one line to the logger's file with a fixed prefix, so lines from this class can
        /// be picked out of a shared log.
        /// </summary>
        void Trace(string text)
        {
            VeldeBex.Logger.LogToFile("EMR Integration TRACE: " + text);
        }
        /// <summary>
        /// Reads every row of the EMRConfiguration table into a new DataSet, using the
        /// application's connection string. On any database error it logs the exception and returns
        /// null, so a caller must check for null.
        /// </summary>
        private DataSet GetConfigData()
        {

            string connectionString = string.Empty;
            try
            {
                // connectionString is always empty at this point, so the application's connection
                // string from AppContext is the one used.
                if (string.IsNullOrEmpty(connectionString))
                {
                    connectionString = VeldeBex.AppContext.ConnectionString;
                }
                SqlConnection conn = new SqlConnection(connectionString);
                SqlCommand cmd = new SqlCommand("Select * from EMRConfiguration", conn);
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                DataSet dataSet = new DataSet();
                // Fill opens the closed connection itself and closes it again once the rows are
                // loaded.
                dataAdapter.Fill(dataSet);
                return dataSet;
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogError(ex);
                return null;
            }
        }
        /// <summary>
        /// Returns true when the connection settings needed by every request are present. Otherwise
        /// it returns false with a numbered message list in returnString: one missing value gives
        /// "1 " followed by the configuration error text and a newline. An exception inside yields
        /// false with an empty returnString, and the message goes to the log file.
        /// </summary>
        private bool Validate(out string returnString)
        {
            try
            {
                returnString = "";
                List<string> errorList = new List<string>();
                int errorCount = 0;
                // One combined check covers all the required settings: a single empty value adds
                // one message, and naming which value is missing is left to the trace line written
                // by LoadSettings.
                if (string.IsNullOrEmpty(TokenHostAddress) || string.IsNullOrEmpty(EnterpriseID) || string.IsNullOrEmpty(EMRUsername) || 
                    string.IsNullOrEmpty(EMRPassword) || string.IsNullOrEmpty(EMRPassword) || string.IsNullOrEmpty(HostAddress))
                {
                    errorList.Add("Tordarix POS - Error \n\n EMR configuration is having missing/wrong value. Please validate in HO and Sync.");
                    errorCount++;
                }
                try
                {
                }
                catch
                {
                    errorList.Add("The Host server cannot be connected.");
                    errorCount++;
                }
                // Messages are numbered from 1 in the order they were added, and each is followed
                // by Environment.NewLine so the text can be shown as a list.
                if (errorCount > 0)
                {
                    int count = 1;
                    foreach (string error in errorList)
                    {
                        returnString += (count).ToString() + " " + error + Environment.NewLine;
                        count++;
                    }
                    return false;
                }
                return true;
            }
            catch (Exception exception)
            {
                // returnString is assigned again here because an out parameter must be set on
                // every path out of the method, including this one.
                returnString = "";
                VeldeBex.Logger.LogToFile(exception.Message);
                return false;
            }
        }

        #endregion
        #region Public Functions


        /// <summary>
        /// Create new customer
        /// </summary>
        /// <param name="membershipNumber"></param>
        /// <param name="customerFirstName"></param>
        /// <param name="customerLastName"></param>
        /// <param name="dateOfBirth"></param>
        /// <param name="PIN"></param>
        /// <param name="email"></param>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="returnString"></param>
        ///  dateOfBirth, dateOfBirth format - yyyy-MM-dd HH:mm:ss
        public void CreateCustomer(string customerFirstName, string customerLastName, string dateOfBirth, string PIN, string email, string mobile,
            string ISDCode,string gender, string membershipNumber, out string returnString)
        {
            // Creates a customer through a direct POST to _baseURL with action createcustomer. It
            // returns nothing; returnString carries the service's "Error code-" text or an
            // exception message on failure and stays empty on success or when a failure is only
            // traced. The 4011 branch repeats the whole call with a fresh token, sharing
            // _tokenRetries with every other repeating method on this instance.
            try
            {
                returnString = string.Empty;
                int count = 0;
                // Invalid configuration ends the call with the Validate message in returnString
                // and without any network traffic.
                if (!Validate(out returnString))
                    return;
                // GenerateToken overwrites returnString, so after a token failure the caller sees
                // the token error rather than anything earlier.
                string Token = GenerateToken(out returnString);

                // An empty token means GenerateToken has already set returnString; the customer
                // request is not attempted.
                if (string.IsNullOrEmpty(Token))
                    return;


                // An empty dateOfBirth is sent as "". Any other value is parsed with
                // Convert.ToDateTime under the current culture and reformatted to yyyy-MM-dd
                // HH:mm:ss, so a date-only input gets a 00:00:00 time part and an unparsable one
                // throws into the final catch.
                string dob = "";
                if (!string.IsNullOrEmpty(dateOfBirth))
                {
                    dob = Convert.ToDateTime(dateOfBirth).ToString("yyyy-MM-dd HH:mm:ss");
                }
                // Every business call shares _baseURL; the operation is chosen by the Action field
                // in the body, not by the URL.
                request = (HttpWebRequest)WebRequest.Create(_baseURL);
                // The property names of this anonymous object become the JSON field names as
                // written, including the capitalised Gender and Action and the capitalised PIN and
                // ISDCode.
                var jSonData = new
                {
                    customerFirstName = customerFirstName,
                    customerLastName = customerLastName,
                    dateOfBirth = dob,
                    PIN = PIN,
                    email = email,
                    mobile = mobile,
                    ISDCode = ISDCode,
                    Gender = gender,
                    membershipNumber = membershipNumber,
                    Action = "createcustomer"
                };
                

                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";


                request.Method = "POST";
                request.Timeout = TimeOut;
                // The cached token is trimmed before use, so whitespace around the value never
                // reaches the Authorization header.
                request.Headers.Add("Authorization", "Bearer " + Token.Trim());

                Trace("Request JSON : " + json);
                // The body is fully written and the stream closed before GetResponse sends the
                // request.
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);

                }
                string httpResponse = string.Empty;

                // Only a 2xx HTTP reply gets this far. Other HTTP statuses throw WebException and
                // are handled by the first catch below, which reads the error body from the
                // exception.
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();
                    Trace("Response string to create Customer: " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    result.TryGetValue("status", out object status);
                    string Status = Convert.ToString(status);
                    Trace("status: " + Status);

                    // The reply's status text selects the outcome. 2000 and 9999 are only traced,
                    // 4011 triggers a token refresh and repeat, and any other value takes its
                    // message from the error object.
                    switch (Status)
                    {
                        case "2000"://success
                            Trace("Customer has been created successfully!");
                            break;
                        case "4011":// Authentication issue - token has been expired.
                            Trace("Tordarix EMR - Error \n\nCustomer creation failed in Third Party due to authentication failure. Please try after some time.");
                            // Removing EMRTOKEN before the nested call forces GenerateToken to
                            // fetch a new token. The nested call writes its own outcome into
                            // returnString, which this call then hands to its caller.
                            if (_tokenRetries <= 2)
                            {
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                // The repeat depth is kept per instance, so nested repeats share it.
                                _tokenRetries++;
                                // The nested call validates again and builds a new request, so
                                // this call's request field is replaced by the nested one.
                                CreateCustomer( customerFirstName, customerLastName, dateOfBirth, PIN, email, mobile, ISDCode, gender, membershipNumber, out returnString);
                                _tokenRetries--;
                            }
                            // This trace is written once the repeat has returned, and also when
                            // the depth limit stopped the repeat, so it appears even when the
                            // nested attempt succeeded.
                            Trace("Tordarix EMR - Error \n\nCustomer creation failed in Third Party. Please try after some time.");
                            break;

                        // Status 9999 is traced only; returnString stays empty, so the caller sees
                        // no error text for this case.
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            break;
                        // Any other status is read as an error. If the reply has no error object,
                        // returnString stays empty.
                        default:
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                            }
                            break;
                    }
                }
            }
            catch (WebException wex)
            {
                // Handles an HTTP error status. The body of the error reply is read from
                // wex.Response and parsed for error.errorMessage, and the exception's own message
                // is used when that text is empty.
                try
                {
                    returnString = "";
                    var httpResponse = string.Empty;
                    if (wex.Response == null)
                        Trace("Tordarix POS - Error \n\nCustomer creation failed in Third Party due to network connection. Please try after some time.");

                    // Reads the whole error body; the reader is not disposed here, so the response
                    // stream stays open until it is collected.
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);

                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // The error object is parsed as string pairs, so errorMessage is read
                            // directly as text. A non-string member in the error object makes this
                            // parse throw, and the inner catch below then reports the parse
                            // exception instead.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            // Falls back to the WebException message when the service's error
                            // object carries no errorMessage or an empty one.
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Tordarix POS - Error \n\nCustomer creation failed in Third Party due to network connection. Please try after some time. " + returnString);
                        }
                        else
                        {
                            Trace("Tordarix POS - Error \n\nCustomer creation failed in Third Party due to network connection. Please try after some time. " + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Anything failing while the error reply is being read is reported with that
                    // failure's message and logged with its stack.
                    returnString = ex.Message;
                    Trace("Tordarix POS - Error \n\nCustomer creation failed in Third Party due to network connection. Please try after some time. " + returnString);
                    VeldeBex.Logger.LogError(ex);
                }
            }
            catch (Exception ex)
            {
                // Non-web failures, such as an unparsable date of birth, a null reply object or a
                // bad error member, end here with the exception message as returnString.
                returnString = ex.Message;
                Trace("Tordarix POS - Error \n\nCustomer creation failed in Third Party due to network connection. Please try after some time. " + returnString);
                VeldeBex.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Update a customer
        /// </summary>
        /// <param name="membershipNumber"></param>
        /// <param name="customerFirstName"></param>
        /// <param name="customerLastName"></param>
        /// <param name="dateOfBirth"></param>
        /// <param name="PIN"></param>
        /// <param name="email"></param>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="returnString"></param>
        ///  dateOfBirth, dateOfBirth format - yyyy-MM-dd HH:mm:ss
        public void UpdateCustomer(string customerFirstName, string customerLastName, string dateOfBirth, string PIN, string email, string mobile,
            string ISDCode, string gender, string membershipNumber, out string returnString)
        {
            // Updates a customer with the same flow as CreateCustomer: validate, get the token,
            // POST to _baseURL and branch on the status text. The body differs only in adding
            // storeId and using action updatecustomer. Outcomes come back only through
            // returnString, and a 4011 repeats the call under the shared _tokenRetries limit.
            try
            {
                int count = 0;
                returnString = string.Empty;
                // Invalid configuration returns with the Validate list and sends nothing.
                if (!Validate(out returnString))
                    return;

                // The token call replaces returnString; an empty token ends the update with that
                // message.
                string Token = GenerateToken(out returnString);

                if (string.IsNullOrEmpty(Token))
                    return;

                // The date of birth follows the same rule as in CreateCustomer: an empty value is
                // sent as "", and anything else is reparsed and sent as yyyy-MM-dd HH:mm:ss.
                string dob = "";
                if (!string.IsNullOrEmpty(dateOfBirth))
                {
                    dob = Convert.ToDateTime(dateOfBirth).ToString("yyyy-MM-dd HH:mm:ss");
                }

                request = (HttpWebRequest)WebRequest.Create(_baseURL);


                // Unlike CreateCustomer, the body also carries storeId from StoreCode, although
                // _baseURL already includes the store id in its query string.
                var jSonData = new
                {
                    customerFirstName = customerFirstName,
                    customerLastName = customerLastName,
                    dateOfBirth = dob,
                    PIN = PIN,
                    email = email,
                    mobile = mobile,
                    ISDCode = ISDCode,
                    Gender = gender,
                    membershipNumber = membershipNumber,
                    storeId = StoreCode,
                    Action = "updatecustomer"
                };
                
                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";

                request.Method = "POST";
                request.Timeout = TimeOut;
                // The header is added after the method and timeout are set and before
                // GetRequestStream, because HttpWebRequest rejects header changes once the body
                // stream is open.
                request.Headers.Add("Authorization", "Bearer " + Token.Trim());

                Trace("Request JSON : " + json);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);

                }
                string httpResponse = string.Empty;

                // A 2xx reply is read in full and traced before it is parsed, so the raw text is
                // in the log even if parsing fails.
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();

                    Trace("Response string to update Customer: " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    result.TryGetValue("status", out object status);

                    string Status = Convert.ToString(status);
                    Trace("status: " + Status);
                    switch (Status)
                    {
                        case "2000": // success
                            Trace("Customer has been updated successfully!");
                            break;
                        case "4011":  // Auth error 
                            // At most three nested repeats run, because _tokenRetries is checked
                            // against 2 and is shared with every other method that repeats on
                            // 4011. The nested call's returnString becomes this call's result.
                            if (_tokenRetries <= 2)
                            {
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                _tokenRetries++;
                                UpdateCustomer(customerFirstName, customerLastName, dateOfBirth, PIN, email, mobile, ISDCode, gender, membershipNumber, out returnString);
                                _tokenRetries--;
                            }
                            // Written after every 4011, whether or not the nested repeat
                            // succeeded.
                            Trace("Tordarix EMR - Error \n\n Customer update failed in Third Party server. Please try after some time.");
                            break;
                        // A 9999 status is traced only and leaves returnString empty.
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            break;
                        // Other statuses produce "Error code-<code> <message>" when the reply
                        // includes an error object; without one, nothing is returned to the
                        // caller.
                        default:
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                                Trace("Could not update the Customer!");
                            }

                            break;

                    }
                }
            }
            catch (WebException wex)
            {

                try
                {
                    // returnString is cleared first, so it is empty if the error body cannot be
                    // parsed into a result.
                    returnString = "";
                    var httpResponse = string.Empty;
                    if (wex.Response == null)
                        Trace("Tordarix POS - Error \n\nCustomer creation failed in Third Party due to network connection. Please try after some time.");

                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);

                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // The error member must be an object of string values; it is parsed
                            // again to pull out errorMessage.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            // An empty or missing errorMessage is replaced by the exception's own
                            // text, such as the HTTP status description.
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Tordarix POS - Error \n\nCustomer update failed in Third Party due to network connection. Please try after some time. \n Reason: " + returnString);
                        }
                        else
                        {
                            Trace("Tordarix POS - Error \n\nCustomer update failed in Third Party due to network connection. Please try after some time. \n Reason: " + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading or parsing the error reply is reported with that
                    // failure's message and logged.
                    returnString = ex.Message;
                    Trace("Tordarix POS - Error \n\nCustomer update failed in Third Party due to network connection. Please try after some time. \n Reason: " + returnString);
                    VeldeBex.Logger.LogError(ex);
                }

            }
            catch (Exception ex)
            {
                // Other exceptions, including an unparsable date of birth or a reply without the
                // expected members, end here.
                returnString = ex.Message;
                Trace("Tordarix POS - Error \n\nCustomer update failed in Third Party due to network connection. Please try after some time. \n Reason: " + returnString);
                VeldeBex.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Search customer
        /// </summary>
        /// <param name="membershipNumber"></param>
        /// <param name="customerFirstName"></param>
        /// <param name="customerLastName"></param>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="returnString"></param>
        public void SearchCustomer(string customerFirstName, string customerLastName, string mobile,
            string ISDCode, string membershipNumber, out DataTable responseDataTable, out string returnString)
        {
            // out parameters are set before Validate so every early return leaves a defined state:
            // an empty message and a null table.
            returnString = "";
            responseDataTable = null;
            // Validation runs outside the try, but Validate catches its own exceptions, so nothing
            // escapes from here.
            if (!Validate(out returnString))
                return;
            try
            {
                int count = 0;
                // An empty token ends the search with responseDataTable still null and the token
                // error in returnString.
                string Token = GenerateToken(out returnString);

                if (string.IsNullOrEmpty(Token))
                    return;

                string Email = "";
                request = (HttpWebRequest)WebRequest.Create(_baseURL);
                // The body always asks for the first page of up to 50 customers ordered by
                // LastUpdated, descending, with email, date of birth and PIN sent empty. Further
                // pages are never requested.
                var jSonData = new
                {
                    customerEmail = Email,
                    customerFirstName = customerFirstName,
                    customerLastName = customerLastName,
                    dateOfBirth = "",
                    PIN = "",
                    mobile = mobile,
                    ISDCode = ISDCode,
                    limit = "50",
                    page = "1",
                    orderBy = "desc",
                    lang = "en-US",
                    excludeNonDOB = "0",
                    membershipNumber = membershipNumber,
                    orderField = "LastUpdated",
                    Action = "searchcustomer"
                };


                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";

                request.Method = "POST";
                  request.Headers.Add("Authorization", "Bearer " + Token.Trim());

                


                // The body is written before the request JSON is traced, so a failure while
                // writing leaves no trace of the JSON.
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);

                }

                Trace("Request JSON " + json);
                string httpResponse = string.Empty;

                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    result.TryGetValue("status", out object status);
                    string Status = Convert.ToString(status);
                    Trace("status: " + Status);



                    // Only 2000 produces a table. Other statuses leave responseDataTable null,
                    // apart from 4011, where a repeat may fill it.
                    switch (Status)
                    {
                        case "2000":

                            // data is read as a JSON array holding one object whose response
                            // member holds a customers array.
                            result.TryGetValue("data", out status);
                            string data = Convert.ToString(status);
                            // Trimming the outer brackets turns a one-element array into that
                            // single object. For example,
                            // [{"response":{"customers":[{"id":"1"}]}}] becomes
                            // {"response":{"customers":[{"id":"1"}]}}. An array with more than one
                            // element does not parse as a single object after trimming, and the
                            // exception is caught below.
                            String customers = data.TrimStart('[');
                            String customers1 = customers.TrimEnd(']');
                            var dt = JsonConvert.DeserializeObject<Dictionary<object, object>>(customers1);
                            dt.TryGetValue("response", out object response);
                            String end = Convert.ToString(response);
                            // The response member is itself an object, so its text is parsed again
                            // to reach customers.
                            var data2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(end);
                            data2.TryGetValue("customers", out object data3);
                            String end2 = Convert.ToString(data3);
                            // Json.NET builds the table columns from the first customer object,
                            // and each customer becomes one row.
                            var dataTable = JsonConvert.DeserializeObject<DataTable>(end2);
                            responseDataTable = dataTable;
                            break;
                        // The repeat writes both out parameters, so a successful nested search
                        // hands its table back through this call.
                        case "4011":
                            if (_tokenRetries <= 2)
                            {
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                _tokenRetries++;
                                SearchCustomer(customerFirstName, customerLastName, mobile, ISDCode, membershipNumber, out responseDataTable, out returnString);
                                _tokenRetries--;
                            }
                            // Traced after every 4011, including when the nested search succeeded.
                            Trace("Could not search for the customer. Repeatative attempt failed!");
                            break;
                        // 9999 is traced only and leaves both out values at their defaults: an
                        // empty message and a null table.
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            break;
                        // Any other status leaves the table null and, when an error object is
                        // present, returns "Error code-<code> <message>".
                        default:
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                                Trace("Could not search for the customer!");
                            }
                            break;
                    }
                }
            }
            catch (WebException wex)
            {
                // Reads the error reply from the exception to show the service's message. Only
                // this branch and the catches below show a message box; the other statuses are
                // traced only.
                try
                {
                    returnString = "";
                    var httpResponse = string.Empty;
                    if (wex.Response == null)
                        Trace("Tordarix POS - Error \n\nCould not reach the server. SearchCustomer failed!");
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);
                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // The error object is expected to hold only strings; any other shape
                            // throws into the inner catch.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Could not reach the server. SearchCstomer failed! \n Reason: " + returnString);
                            // Shows the failure to the user as well as tracing it, so this method
                            // blocks on a dialog when the server rejects the search.
                            VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Could not reach the server. SearchCustomer failed! \n Reason: " + returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            // A non-null body that parses to null, such as the text "null", is
                            // traced with the exception message and returns no error text.
                            Trace("Could not reach the server. SearchCustomer failed! \n Reason: " + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnString = ex.Message;
                    // The table is cleared again so a half-finished result is never returned after
                    // an exception.
                    responseDataTable = null;
                    VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Could not reach the server. SearchCustomer failed! \n Reason: " + returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                    VeldeBex.Logger.LogError(ex);
                }

            }
            catch (Exception ex)
            {
                returnString = ex.Message;
                responseDataTable = null;
                // The outer catch also shows the dialog, so any unexpected failure of the search
                // is visible to the user.
                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Could not reach the server. SearchCustomer failed! \n Reason: " + returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                VeldeBex.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Get customer info.
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="membershipNumber"></param>
        /// <param name="customerInfoDisplay"></param>
        public void GetCustomerInfo(string mobile, string ISDCode, string membershipNumber, int IsEmployee, out string customerInfoDisplay)
        {
            // Fetches a customer's display text through CallAPI with action getCustomerInfo. On
            // success it returns PosPanelDisplay from the first data element; on any failure it
            // returns an empty string and only traces or logs the reason.
            try
            {
                customerInfoDisplay = string.Empty;
                // isEmployee is sent as the number passed in, not as a boolean.
                var jSonData = new
                {
                    customerMobile = mobile,
                    ISDCode = ISDCode,
                    membershipNumber = membershipNumber,
                    isEmployee = IsEmployee,
                    action = "getCustomerInfo"
                };
                string status = "";

                List<object> data = null;
                EMRApiError error;

                // CallAPI handles validation, the token, the 4011 loop and transport errors, and
                // reports the outcome through status, data and error.
                CallAPI(jSonData, out status, out data, out error);

                // Success 
                if (status == "2000")
                {
                    // Uses only the first element of data, which must deserialize into
                    // GetCustomerInfoResponse. An empty data list throws into the catch and gives
                    // an empty display text.
                    var responseData = JsonConvert.DeserializeObject<GetCustomerInfoResponse>(data[0].ToString());
                    customerInfoDisplay = responseData.PosPanelDisplay;
                }
                else
                {
                    // When status is not 2000 the error text is included in the trace. A failure
                    // that leaves error null ends in the catch instead, which also yields an empty
                    // result.
                    Trace(string.Format("TP Loyalty Partner - Error \n\nCustomer Information cannot be retrieved from Third Party. Please try after some time. Status:{0}, Error:{1} ",status,error.ErrorMessage));
                    customerInfoDisplay = "";
                }
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogError(ex);
                customerInfoDisplay = "";
            }
        }

        /// <summary>
        /// Get point redemption URL
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="membershipNumber"></param>
        public bool GetPointRedemptionURL(string GUID, string mobile, string ISDCode, string membershipNumber, int isEmployee, decimal netAmount, APITransactionLogInfo apiTransactionLogInfo, out string responseRedUrl, out string returnString, out string redemptionMode)
        {
            // All out values start empty, so every false return leaves no URL, no message unless
            // one is set later, and no mode.
            responseRedUrl = "";
            returnString = "";
            redemptionMode = "";

            // Set the logging
            apiTransactionLogInfo.APIName = "GET_POINTREDEEM_URL";
            // The GUID is copied into the transaction log before validation, so a failed call is
            // still logged against its transaction.
            apiTransactionLogInfo.TransactionGUID = GUID;

            // A configuration failure is written to the log object as the response, and the call
            // returns false.
            if (!Validate(out returnString))
            {
                apiTransactionLogInfo.APIResponse = returnString;
                return false;
            }
            try
            {
                int count = 0;
                // An empty GUID returns false before any token request, with returnString still
                // empty and APIResponse left unset.
                if (string.IsNullOrEmpty(GUID))
                    return false;
                // An empty token is recorded in APIResponse with the token error message, and the
                // call returns false.
                string Token = GenerateToken(out returnString);

                if (string.IsNullOrEmpty(Token))
                {
                    apiTransactionLogInfo.APIResponse = returnString;
                    return false;
                }
                request = (HttpWebRequest)WebRequest.Create(_baseURL);
                // billAmount is a decimal and is serialized as a JSON number, such as 125.50, not
                // as text.
                var jSonData = new
                {
                    action = "pointRedemptionView",
                    GUID = GUID,
                    customerMobile = mobile,
                    ISDCode = ISDCode,
                    billAmount = netAmount,
                    membershipNumber = membershipNumber,
                    isEmployee = isEmployee
                };
                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";
                request.Method = "POST";
                request.Timeout = TimeOut;
                request.Headers.Add("Authorization", "Bearer " + Token.Trim());
                Trace("Request JSON : " + json);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // The request text and time are recorded just before the body is written, so
                    // RequestTime marks when sending began.
                    apiTransactionLogInfo.APIRequest = json;
                    apiTransactionLogInfo.RequestTime = DateTime.Now;
                    streamWriter.Write(json);
                }
                string httpResponse = "";
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();
                    // The raw reply and its arrival time are recorded before parsing, so the log
                    // holds the text even when parsing later throws.
                    apiTransactionLogInfo.APIResponseTime = DateTime.Now;
                    apiTransactionLogInfo.APIResponse = httpResponse;

                    Trace("Response string to get the thirdparty URL : " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    string responseUrl= "";
                    string redType = "";
                    // responseUrl and redType start empty, but a TryGetValue miss sets them to
                    // null.
                    result.TryGetValue("status", out object status);
                    string Status = Convert.ToString(status);
                    Trace("status: " + Status);

                    switch (Status)
                    {
                        case "2000":
                            result.TryGetValue("data", out status);
                            string dataJSON = Convert.ToString(status);
                            // Every [ and ] in the data text is replaced by a space, turning a
                            // one-element array into a plain object. For example,
                            // [{"responseUrl":"u","redemptionType":"p"}] becomes an object with
                            // those two strings. The data must therefore hold one object of string
                            // values with no bracket characters inside them.
                            string newDataJSON = dataJSON.Replace('[', ' ');
                            string responseJSONString = newDataJSON.Replace(']', ' ');
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string >>(responseJSONString);
                            answer.TryGetValue("responseUrl", out responseUrl);
                            answer.TryGetValue("redemptionType", out redType);
                            responseRedUrl = responseUrl;
                            // redemptionMode is returned in upper case, so "p" becomes "P".
                            redemptionMode = redType.ToUpper();
                            return true;
                        case "4011":
                            // On 4011 the token is dropped and the request repeated with the same
                            // log object. The repeat's URL and mode are written into the out
                            // values, and this call returns the repeat's result.
                            if (_tokenRetries <= 2)
                            {
                                // Removes the cached token so the nested call's GenerateToken
                                // requests a new one before resending.
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                _tokenRetries++;
                                bool repeated = GetPointRedemptionURL(GUID, mobile, ISDCode, membershipNumber, isEmployee, netAmount, apiTransactionLogInfo, out responseRedUrl, out returnString, out redemptionMode);
                                _tokenRetries--;
                                return repeated;
                            }
                            // Reached only when the repeat limit is exhausted, because a permitted
                            // repeat returns before this line.
                            Trace("Tordarix EMR - Error \n\nPoint redemption failed in Third Party server. Please try after some time.");
                            return false;
                        // 9999 returns false without setting returnString or touching the log
                        // object beyond the raw response already stored.
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            return false;
                        // Other statuses set returnString from the error object when one is
                        // present, then fall through to the false return below.
                        default:
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("ReturnString: " + returnString);
                                Trace("Could not get the URL!");
                            }
                            break;
                    }
                    return false;
                }
            }
            catch (WebException wex)
            {
                // An HTTP error status ends here; the handler recovers the service's message from
                // the error body and always returns false.
                returnString = "";
                try
                {
                    if (wex.Response == null)
                        Trace("Tordarix POS - Error \n\nPoint redemption window could not be opened as Third Party server connection could not be established. Please try after some time.");
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);
                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // The error member must be a flat object of strings; otherwise the
                            // parse throws and the inner catch supplies the exception text.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Tordarix POS - Error \n\nPoint redemption window could not be opened as Third Party server connection could not be established. Please try after some time." + returnString);
                            // The dialog shows _baseURL on its first line, so the user sees which
                            // endpoint failed along with the reason.
                            WindowsHelper.ShowMessage(this._baseURL + Environment.NewLine + "Tordarix EMR - Error \n\nCoupon redemption window could not open. Third Party server connection could not be established due to the following Reason: " + returnString + "\nPlease check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            Trace("Tordarix POS - Error \n\nPoint redemption window could not be opened as Third Party server connection could not be established. Please try after some time." + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    responseRedUrl = "";
                    returnString = ex.Message;
                    redemptionMode = "";
                    VeldeBex.Logger.LogError(ex);
                }
                // Whatever message was recovered, possibly empty, becomes the logged response for
                // this transaction.
                apiTransactionLogInfo.APIResponse = returnString;
                return false;
            }
            catch (Exception ex)
            {
                // Non-web failures clear all three out values, record the message in the log
                // object and show the same dialog as the web path.
                responseRedUrl = "";
                returnString = ex.Message;
                redemptionMode = "";

                VeldeBex.Windows.Forms.WindowsHelper.ShowMessage(this._baseURL + Environment.NewLine + "Tordarix EMR - Error \n\nCoupon redemption window could not open. Third Party server connection could not be established due to the following Reason: " + returnString + "\nPlease check the log for more details.",
                                                            System.Windows.Forms.MessageBoxIcon.Error);
                VeldeBex.Logger.LogError(ex);
                apiTransactionLogInfo.APIResponse = returnString;
                return false;
            }
        }

        /// <summary>
        /// Get coupon redmption URL
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="membershipNumber"></param>
        public bool GetCouponRedemptionURL(string GUID, string mobile, string ISDCode, string membershipNumber, int isEmployee, decimal netAmount, APITransactionLogInfo apiTransactionLogInfo, out string responseRedUrl, out string returnString)
        {
            // Gets the coupon redemption URL with the same steps as GetPointRedemptionURL but
            // action couponRedemptionView, returning only the URL. It returns true only on status
            // 2000, and the transaction log records the API name, GUID, request, times and raw
            // reply.
            responseRedUrl = "";
            returnString = "";

            // Set the logging
            apiTransactionLogInfo.APIName = "GET_COUPON_URL";
            apiTransactionLogInfo.TransactionGUID = GUID;

            // Validation failure is recorded in APIResponse and returns false before any request.
            if (!Validate(out returnString))
            {
                apiTransactionLogInfo.APIResponse = returnString;
                return false;
            }
            try
            {
                int count = 0;
                // An empty GUID returns false early, with no token request and nothing written to
                // APIResponse.
                if (string.IsNullOrEmpty(GUID))
                    return false;
                // A token failure writes the token error into APIResponse and returns false.
                string Token = GenerateToken(out returnString);

                if (string.IsNullOrEmpty(Token))
                {
                    apiTransactionLogInfo.APIResponse = returnString;
                    return false;
                }
                request = (HttpWebRequest)WebRequest.Create(_baseURL);
                var jSonData = new
                {
                    action = "couponRedemptionView",
                    GUID = GUID,
                    customerMobile = mobile,
                    ISDCode = ISDCode,
                    billAmount = netAmount,
                    membershipNumber = membershipNumber,
                    isEmployee = isEmployee
                };
                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";
                request.Method = "POST";
                request.Timeout = TimeOut;
                // The token is used here without trimming, as GenerateToken returned it.
                request.Headers.Add("Authorization", "Bearer " + Token);
                Trace("Request JSON : " + json);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // Add to the transaction log 
                    apiTransactionLogInfo.APIRequest = json;
                    apiTransactionLogInfo.RequestTime = DateTime.Now;
                    streamWriter.Write(json);
                }
                string httpResponse = "";
                // The raw reply and the time it arrived are stored in the log object before the
                // status is examined.
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();
                    // Add to the transaction log 
                    apiTransactionLogInfo.APIResponseTime = DateTime.Now;
                    apiTransactionLogInfo.APIResponse = httpResponse;

                    Trace("Response string to get the thirdparty URL : " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    result.TryGetValue("status", out object status);
                    string Status = Convert.ToString(status);
                    Trace("status: " + Status);

                    switch (Status)
                    {
                        case "2000":
                            result.TryGetValue("data", out status);
                            string dataJSON = Convert.ToString(status);
                            // The same bracket replacement as in the point method: the data must
                            // be a single object of strings containing no [ or ] characters.
                            string newDataJSON = dataJSON.Replace('[', ' ');
                            string responseJSONString = newDataJSON.Replace(']', ' ');
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(responseJSONString);
                            // A reply without responseUrl still returns true, with a null URL.
                            answer.TryGetValue("responseUrl", out string responseUrl);
                            responseRedUrl = responseUrl;
                            return true;
                        case "4011":
                            // On 4011 the token is dropped and the request repeated with the same
                            // log object. The repeat's URL is written into responseRedUrl, and
                            // this call returns the repeat's result.
                            if (_tokenRetries <= 2)
                            {
                                // Drops the cached token before the nested call, which rebuilds
                                // the request and overwrites the log object's request, reply and
                                // times.
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                _tokenRetries++;
                                bool repeated = GetCouponRedemptionURL(GUID, mobile, ISDCode, membershipNumber, isEmployee, netAmount, apiTransactionLogInfo, out responseRedUrl, out returnString);
                                _tokenRetries--;
                                return repeated;
                            }
                            // Reached only when three nested repeats have already run and the
                            // limit stops a fourth.
                            Trace("Tordarix EMR - Error \n\nCoupon redemption failed in Third Party. Please try after some time.");
                            return false;
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            return false;
                        // Other statuses fill returnString only when an error object is present;
                        // the method then returns false.
                        default:
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                                Trace("Could not get the URL!");
                            }

                            break;
                    }
                    return false;
                }

            }
            catch (WebException wex)
            {
                // returnString is cleared first, so it stays empty if the error reply cannot be
                // used.
                returnString = "";
                try
                {
                    if (wex.Response == null)
                        Trace("Could not reach the server. GetCouponRedemptionURL failed! \n Reason: ");
                    // Reads the body of the HTTP error reply to recover the service's own message.
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);
                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            // Uses errorMessage from the error body, falling back to the exception
                            // text when it is empty or absent.
                            returnString = errorMessage;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Could not reach the server. GetCouponRedemptionURL failed! \n Reason: " + returnString);
                            // Shows the endpoint and the reason in a dialog as well as in the
                            // trace.
                            WindowsHelper.ShowMessage(this._baseURL + Environment.NewLine + "Tordarix EMR - Error \n\nCoupon redemption window could not open. Third Party server connection could not be established due to the following Reason: " + returnString + "\nPlease check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            Trace("Could not reach the server. GetCouponRedemptionURL failed! \n Reason: " + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    responseRedUrl = "";
                    returnString = ex.Message;
                    WindowsHelper.ShowMessage(this._baseURL + Environment.NewLine + "Tordarix EMR - Error \n\nCoupon redemption window could not open. Third Party server connection could not be established due to the following Reason: " + returnString + "\nPlease check the log for more details.",
                                    System.Windows.Forms.MessageBoxIcon.Error);
                    VeldeBex.Logger.LogError(ex);
                }
                // Both the recovered-message path and the inner failure path record returnString
                // as the transaction's response before returning false.
                apiTransactionLogInfo.APIResponse = returnString;
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception clears the URL, shows the dialog and records the message in
                // the log object.
                responseRedUrl = "";
                returnString = ex.Message;

                WindowsHelper.ShowMessage(this._baseURL + Environment.NewLine + "Tordarix EMR - Error \n\nCoupon redemption window could not open. Third Party server connection could not be established due to the following Reason: " + returnString + "\nPlease check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                VeldeBex.Logger.LogError(ex);
                apiTransactionLogInfo.APIResponse = returnString;
                return false;
            }
        }

        /// <summary>
        /// Get Customer profile URL
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="ISDCode"></param>
        /// <param name="customerURL"></param>
        public void GetCustomerProfileURL(string mobile, string ISDCode, out string customerURL)
        {
            // Gets a customer profile URL through CallAPI with action viewCustomer. It returns
            // responseURL from the first data element on status 2000, and an empty string in every
            // other case.
            try
            {
                customerURL = string.Empty;
                var jSonData = new
                {
                    customerMobile = mobile,
                    ISDCode = ISDCode,
                    action = "viewCustomer"
                };
                string status = "";

                List<object> data = null;
                EMRApiError error;

                // No log object is passed, so this uses the CallAPI overload that keeps no
                // transaction log.
                CallAPI(jSonData, out status, out data, out error);

                // Success 
                if (status == "2000")
                {
                    // Only data[0] is read; it must match GetCustomerProfileResponse, and an empty
                    // list ends in the catch with an empty URL.
                    var responseData = JsonConvert.DeserializeObject<GetCustomerProfileResponse>(data[0].ToString());
                    customerURL = responseData.responseURL;
                }
                else
                {
                    // Traces the status and error text; the caller only sees the empty URL.
                    Trace(string.Format("TP Loyalty Partner - Error \n\nCustomer loyalty profile could not be generated from Third Party. Please try after some time. Status:{0}, Error:{1} ", status, error.ErrorMessage));
                    customerURL = "";
                }
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogError(ex);
                customerURL = "";
            }
        }

        /// <summary>
        /// Clear point redemption.
        /// </summary>
        /// <param name="returnString"></param>
        public void ClearPointRedemption(out string responseString, out string returnString)
        {
            // Both out values start empty; responseString receives the service's TrxId only when
            // the points were cleared.
            responseString = "";
            returnString = "";
            // Validation failure returns at once with the Validate message in returnString.
            if (!Validate(out returnString))
                return;
            try
            {
                int count = 0;

                // An empty token ends the call with the token error in returnString and sends
                // nothing.
                string token = GenerateToken(out returnString);

                if (string.IsNullOrEmpty(token))
                    return;

                request = (HttpWebRequest)WebRequest.Create(_baseURL);
                // The request is built from the EMRPointResponseData object stored in AppContext,
                // so that setting must be present before this call. It is looked up once for each
                // of the five fields.
                var jSonData = new
                {
                    guid = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").GUID,
                    ISDCode = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").ISDCode,
                    customerMobile = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").Mobile,
                    isEmployee = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").IsEmployee,
                    referenceNo = AppContext.GetSetting<EMRPointResponseData>("EMRPointResponseData").ReferenceNo,
                    action = "clearpointredemption"
                };
                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";

                request.Method = "POST";
                request.Timeout = TimeOut;
                // The token is trimmed before it is placed in the Authorization header.
                request.Headers.Add("Authorization", "Bearer " + token.Trim());

                Trace("Request JSON : " + json);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                }
                var httpResponse = string.Empty;
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();
                    Trace("Response string to clear the points : " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    // status and data are read from the top-level object of the reply.
                    result.TryGetValue("status", out object status);
                    result.TryGetValue("data", out object dataValue);
                    string Status = Convert.ToString(status);
                    // Reads the data field of the reply. data is not used in the rest of the
                    // method.
                    string data = Convert.ToString(dataValue);
                    Trace("status: " + Status);
                    switch (Status)
                    {
                        // A 2000 status is not enough here: the nested response.Status must also
                        // equal "1" before the points count as cleared.
                        case "2000":
                            // GetValueFromJson walks data[0].response to read Status. For a reply
                            // whose data is [{"response":{"Status":"1","TrxId":"T9"}}], ans is "1"
                            // and responseString becomes "T9".
                            string ans = Convert.ToString(GetValueFromJson(httpResponse, "Status"));
                            if (ans == "1")
                            {
                                Trace("Points have been cleared successfully!");
                                responseString = Convert.ToString(GetValueFromJson(httpResponse, "TrxId"));
                            }
                            else
                            {
                                // Any other inner Status, including a missing one, leaves
                                // responseString empty.
                                Trace("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared due to unsuccessful call from Third Party. Please try after some time.");
                                responseString = "";
                            }
                            break;
                        case "4011":
                            // The nested call writes both out values, so its TrxId or error
                            // reaches this caller.
                            if (_tokenRetries <= 2)
                            {
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                _tokenRetries++;
                                ClearPointRedemption(out responseString, out returnString);
                                _tokenRetries--;
                            }
                            // Written after every 4011, including when the nested attempt cleared
                            // the points.
                            Trace("Tordarix POS - Error \n\nAttempts to clear points failed due to network issues.");
                            break;
                        // 9999 is traced only and leaves both out values empty.
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            break;
                        // Other statuses produce "Error code-<code> <message>" when an error
                        // object is present.
                        default:
                            result.TryGetValue("error", out object error);
                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = "Error code-" + errorCode + " " + errorMessage2;
                                Trace("status: " + returnString);
                                Trace("Points could not be cleared");
                            }
                            break;

                    }
                }
            }
            catch (WebException wex)
            {
                try
                {
                    // Clears returnString so it is empty if the error reply cannot be read.
                    returnString = "";
                    var httpResponse = string.Empty;
                    if (wex.Response == null)
                        Trace("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared. Server connection could not be established.");

                    // Reads the body of the HTTP error reply to recover the service's own message.
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {

                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);

                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // The error object must hold string values only; otherwise the inner
                            // catch reports the parse exception.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared. Server connection could not be established due to the following Reason:" + returnString);
                            // The failure is shown in a dialog as well as traced.
                            WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared. Server connection could not be established due to the following Reason:" + returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            Trace("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared. Server connection could not be established due to the following Reason:" + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading the error reply clears responseString and reports
                    // that failure's message.
                    responseString = "";
                    returnString = ex.Message;
                    WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared. Server connection could not be established due to the following Reason:" + returnString + "\n Please check the log for more details.",
                                            System.Windows.Forms.MessageBoxIcon.Error);
                    VeldeBex.Logger.LogError(ex);
                }
            }
            catch (Exception ex)
            {
                // Other exceptions, for example a missing EMRPointResponseData setting, end here
                // with the dialog and an empty responseString.
                responseString = "";
                returnString = ex.Message;
                WindowsHelper.ShowMessage("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared. Server connection could not be established due to the following Reason:" +returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                VeldeBex.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// Clear Coupon redemption.
        /// </summary>
        /// <param name="returnString"></param>
        public void ClearCouponRedemption(out string responseString, out string returnString)
        {
            // Both out values start empty; responseString is set only when the coupon clear
            // succeeds.
            responseString = "";
            returnString = "";
            if (!Validate(out returnString))
                return;
            try
            {
                int count = 0;
                // An empty token returns with the token error in returnString.
                string token = GenerateToken(out returnString);

                if (string.IsNullOrEmpty(token))
                    return;

                request = (HttpWebRequest)WebRequest.Create(_baseURL);
                // Built from the EMRCoupon object stored in AppContext, which must be present, and
                // read once per field. Unlike the point clear, the body also carries couponCode.
                var jSonData = new
                {
                    GUID = AppContext.GetSetting<EMRCoupon>("EMRCoupon").GUID,
                    ISDCode = AppContext.GetSetting<EMRCoupon>("EMRCoupon").ISDCode,
                    customerMobile = AppContext.GetSetting<EMRCoupon>("EMRCoupon").Mobile,
                    isEmployee = AppContext.GetSetting<EMRCoupon>("EMRCoupon").IsEmployee,
                    referenceNo = AppContext.GetSetting<EMRCoupon>("EMRCoupon").ReferenceNo,
                    couponCode = AppContext.GetSetting<EMRCoupon>("EMRCoupon").CouponCode,
                    action = "clearcouponredemption"
                };
                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";

                request.Method = "POST";
                request.Timeout = TimeOut;
                request.Headers.Add("Authorization", "Bearer " + token.Trim());

                Trace("Request JSON : " + json);
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    streamWriter.Write(json);
                }
                string httpResponse = string.Empty;
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();
                    Trace("Response string to clear the coupon : " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    result.TryGetValue("status", out object status);
                    string Status = Convert.ToString(status);
                    Trace("status: " + Status);
                    // Only 2000 is treated as success. A 4011 here is handled like any other error
                    // status: no token refresh and no repeat.
                    if (Status == "2000")
                    {
                        // Success also requires the nested response.Status to equal "1";
                        // responseString then carries response.TrxId.
                        string ans = Convert.ToString(GetValueFromJson(httpResponse, "Status"));
                        if (ans == "1")
                        {
                            Trace("Points have been cleared successfully!");
                            responseString = Convert.ToString(GetValueFromJson(httpResponse, "TrxId"));
                        }
                        else
                        {
                            Trace("Tordarix EMR - Error \n\nBlocked points for redemption could not be cleared due to unsuccessful call from Third Party. Please try after some time.");
                            responseString = "";
                        }
                    }
                    else
                    {
                        // Every non-2000 status, including 4011 and 9999, takes its text from the
                        // error object when one is present.
                        result.TryGetValue("error", out object error);
                        if (error != null)
                        {
                            string error2 = Convert.ToString(error);
                            var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                            ans2.TryGetValue("errorCode", out object errorCode);
                            string errorCode2 = Convert.ToString(errorCode);
                            ans2.TryGetValue("errorMessage", out object errorMessage);
                            string errorMessage2 = Convert.ToString(errorMessage);
                            returnString = "Error code-" + errorCode + " " + errorMessage2;
                            Trace("status: " + returnString);
                            Trace("Coupon could not be cleared!");
                        }
                    }
                }
            }
            catch (WebException wex)
            {
                try
                {
                    returnString = "";
                    var httpResponse = string.Empty;
                    if (wex.Response == null)
                        Trace("Tordarix EMR - Error \n\nCould not reach the server. ClearCouponRedemption failed!");
                    // Reads the error body from the exception to recover the service's message.
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);
                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // The error object must hold string values only; otherwise the parse
                            // exception is reported instead.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Could not reach the server. ClearCouponRedemption failed! \n Reason: " + returnString);
                            // The reason is shown in a dialog as well as traced.
                            WindowsHelper.ShowMessage("Could not reach the server. ClearCouponRedemption failed! \n Reason: " +returnString +"\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            Trace("Could not reach the server. ClearCouponRedemption failed! \n Reason: " + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while reading the error reply clears responseString and reports
                    // that failure's message.
                    responseString = "";
                    returnString = ex.Message;
                    WindowsHelper.ShowMessage("Could not reach the server. ClearCouponRedemption failed! \n Reason: " + returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                    VeldeBex.Logger.LogError(ex);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing EMRCoupon setting, ends here with the
                // dialog and an empty responseString.
                responseString = "";
                returnString = ex.Message;
                WindowsHelper.ShowMessage("Could not reach the server. ClearCouponRedemption failed! \n Reason: " + returnString + "\n Please check the log for more details.",
                                        System.Windows.Forms.MessageBoxIcon.Error);
                VeldeBex.Logger.LogError(ex);
            }
        }

        /// <summary>
        /// AccruePoints
        /// </summary>
        /// <param name="BillId"></param>
        /// <param name="BillNo"></param>
        /// <param name="Billdate"></param>
        /// <param name="NetPayable"></param>
        /// <param name="returnString"></param>
        /// <returns></returns>
        public decimal AccruePoints(string GUID, string BillId, string BillNo, string Billdate, string NetPayable, string DiscAmt, string CustomerName, string CustomerMobile,
            string ISDCode, string membershipNumber, string CustomerEmail, int isEmployee, string BillDetJSONString, APITransactionLogInfo apiTransactionLogInfo, out string returnString)
        {
            // The points returned start at 0, and every failure path returns that 0, so callers
            // cannot tell "no points earned" from a failed call by the value alone.
            decimal pointAmount = 0;

            // Set the logging
            apiTransactionLogInfo.APIName = "BILL_SUBMIT";
            // The GUID is recorded before validation so even a rejected call is logged against its
            // transaction.
            apiTransactionLogInfo.TransactionGUID = GUID;

            try
            {
                returnString = string.Empty;
                int count = 0;
                // Invalid configuration is recorded as the transaction's response and returns 0.
                if (!Validate(out returnString))
                {
                    apiTransactionLogInfo.APIResponse = returnString;
                    return pointAmount;

                }
                // A token failure is also recorded in the log object before returning 0.
                string Token = GenerateToken(out returnString);
                if (string.IsNullOrEmpty(Token))
                {
                    apiTransactionLogInfo.APIResponse = returnString;
                    return 0;
                }
                // Billdate must parse with Convert.ToDateTime; otherwise the FormatException ends
                // in the final catch, which records the message and returns 0.
                string TransactionDate = Convert.ToDateTime(Billdate).ToString("yyyy-MM-dd HH:mm:ss");
                // Create the request object here 
                request = (HttpWebRequest)WebRequest.Create(_baseURL);

                object CustomerDetailsObj;

                // The bill details string is parsed into a JSON value so it is embedded as a
                // nested object under customer rather than as an escaped string. Invalid JSON
                // throws into the final catch.
                CustomerDetailsObj = JsonConvert.DeserializeObject<object>(BillDetJSONString.Trim());

                // Only the parsed bill details, mobile, ISD code and employee flag are sent,
                // together with action addTransaction and type NEW.
                var jSonData = new
                {
                    customer = CustomerDetailsObj,
                    customerMobile = CustomerMobile,
                    ISDCode = ISDCode,
                    isEmployee = isEmployee,
                    action = "addTransaction",
                    type = "NEW"
                };

                var json = JsonConvert.SerializeObject(jSonData);
                request.ContentType = "application/json";
                request.Method = "POST";
                // No timeout is set on this request, so HttpWebRequest's default applies rather
                // than TimeOut.
                request.Headers.Add("Authorization", "Bearer " + Token);

                Trace("Request JSON : " + json);
                // The request time and text are recorded just before the body is written.
                using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                {
                    // Add to the transaction log 
                    apiTransactionLogInfo.RequestTime = DateTime.Now;
                    apiTransactionLogInfo.APIRequest = json;

                    streamWriter.Write(json);
                }
                string httpResponse = "";

                // The raw reply and its arrival time are logged before parsing, so a reply that
                // fails to parse is still on record.
                using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    httpResponse = streamReader.ReadToEnd();

                    // Add to the transaction log 
                    apiTransactionLogInfo.APIResponseTime = DateTime.Now;
                    apiTransactionLogInfo.APIResponse = httpResponse;

                    Trace("Response string to accrue points: " + httpResponse);
                    var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(httpResponse);
                    result.TryGetValue("status", out object status);
                    result.TryGetValue("data", out object data);

                    string Status = Convert.ToString(status);
                    string DataEnd = Convert.ToString(data);
                    Trace("status: " + Status);

                    switch (Status)
                    {
                        case "2000": // success
                            Trace("BillID: " + BillId + "; BillNo: " + BillNo + "; BillDate: " + Billdate + "; NetPayable: " + NetPayable + "; /n /r Points have been accrued successfully !");
                            // Reads response.accruedPoints from the first data element. A reply
                            // whose data is [{"response":{"accruedPoints":"12.5","TrxId":"T7"}}]
                            // returns 12.5 and records T7 as the reference. A missing value
                            // converts to 0.
                            pointAmount = Convert.ToDecimal(GetValueFromJson(httpResponse, "accruedPoints"));
                            // The transaction id is stored as the log's reference number only on
                            // success.
                            apiTransactionLogInfo.APIReferenceNo = Convert.ToString(GetValueFromJson(httpResponse, "TrxId"));
                            break;

                        case "4011":
                            // On 4011 the token is dropped and the bill resubmitted with the same
                            // log object. The points returned by the repeat are assigned to
                            // pointAmount here.
                            if (_tokenRetries <= 2)
                            {
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                _tokenRetries++;
                                pointAmount = AccruePoints(GUID, BillId, BillNo, Billdate, NetPayable, DiscAmt, CustomerName, CustomerMobile, ISDCode, membershipNumber, CustomerEmail, isEmployee, BillDetJSONString, apiTransactionLogInfo, out returnString);
                                _tokenRetries--;
                            }
                            // Traced after every 4011, including when the nested submission
                            // succeeded and returned points.
                            Trace("Tordarix EMR - Error \n\nPoints could not be accrued due to repetitive attempts");
                            break;
                        // 9999 is traced only; the method returns 0 with an empty returnString.
                        case "9999":
                            Trace("TP Loyalty Partner - Error \n\nCustomer creation process is unavailable for the Third Party. ");
                            break;
                        default:
                            // Other statuses return 0. returnString gets only the errorMessage
                            // text, without the "Error code-" prefix used by the other methods.
                            result.TryGetValue("error", out object error);

                            if (error != null)
                            {
                                string error2 = Convert.ToString(error);
                                Trace("status: " + error);

                                var ans2 = JsonConvert.DeserializeObject<Dictionary<object, object>>(error2);
                                ans2.TryGetValue("errorCode", out object errorCode);
                                string errorCode2 = Convert.ToString(errorCode);
                                ans2.TryGetValue("errorMessage", out object errorMessage);
                                string errorMessage2 = Convert.ToString(errorMessage);
                                returnString = errorMessage2;
                            }

                            break;

                    }
                }
            }
            catch (WebException wex)
            {
                // returnString is cleared, so it stays empty if the error reply cannot be read.
                returnString = "";
                try
                {
                    if (wex.Response == null)
                        Trace("Tordarix POS - Error \n\nPoints could not be accrued. Server connection could not be established.");
                    // Reads the HTTP error body to recover the service's error message.
                    string responseJSON = new StreamReader(wex.Response.GetResponseStream()).ReadToEnd();
                    if (responseJSON != null)
                    {
                        var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(responseJSON);
                        if (result != null)
                        {

                            result.TryGetValue("status", out object status);
                            string Status = Convert.ToString(status);
                            result.TryGetValue("error", out object error);
                            string errorMessage;
                            // Parses the error object as strings; a different shape throws into
                            // the inner catch.
                            var answer = JsonConvert.DeserializeObject<Dictionary<string, string>>(error.ToString());
                            answer.TryGetValue("errorMessage", out errorMessage);
                            returnString = errorMessage;
                            if (returnString == "" || returnString == null)
                                returnString = wex.Message;
                            Trace("Tordarix POS - Error \n\nPoints could not be accrued. Server connection could not be established due to the following Reason:" + returnString);
                        }
                        else
                        {
                            Trace("Tordarix POS - Error \n\nPoints could not be accrued. Server connection could not be established due to the following Reason:" + wex.Message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    returnString = ex.Message;
                    VeldeBex.Logger.LogError(ex);
                }
                // The recovered message, or the inner failure's message, is recorded as the
                // transaction's response; pointAmount is still 0 here.
                apiTransactionLogInfo.APIResponse = returnString;
            }
            catch (Exception ex)
            {
                // Any other failure, including a bad bill date or bill JSON, is recorded and
                // logged, and 0 is returned.
                returnString = ex.Message;
                VeldeBex.Logger.LogError(ex);
                apiTransactionLogInfo.APIResponse = returnString;
            }
            // Success returns the accrued points; after a 4011 this is the value returned by the
            // nested attempt.
            return pointAmount;
        }

        /// <summary>
        /// Gets the value from json
        /// </summary>
        /// <param name="json"></param>
        /// <param name="parameter"></param>
        private object GetValueFromJson(string json, string parameter)
        {
            // Parses the full reply text and descends status, then data, then data[0], then
            // response, then the requested key. Any step that is missing or has the wrong shape
            // throws to the caller instead of returning null.
            var result = JsonConvert.DeserializeObject<Dictionary<object, object>>(json);
            result.TryGetValue("status", out object status);
            result.TryGetValue("data", out object data);
            string Status = Convert.ToString(status);
            string DataEnd = Convert.ToString(data);
            // data must be a JSON array; only its first element is used.
            List<object> DataDeserialized = JsonConvert.DeserializeObject<List<object>>(DataEnd);
            // The first element must be an object containing response.
            var passString = JsonConvert.DeserializeObject<Dictionary<object, object>>(DataDeserialized[0].ToString());
            passString.TryGetValue("response", out data);
            DataEnd = Convert.ToString(data);
            // response must be a JSON object; its member named by parameter is returned as a
            // Json.NET value, which callers convert with Convert.ToString or Convert.ToDecimal.
            var passString2 = JsonConvert.DeserializeObject<Dictionary<string, object>>(DataEnd);
            // A missing key returns null. Convert.ToString turns that into an empty string and
            // Convert.ToDecimal turns it into 0.
            passString2.TryGetValue(parameter, out object answer);
            return answer;
        }

        /// <summary>
        /// Load settings from backup
        /// </summary>
        public void LoadSettings()
        {
            // Runs its body once per instance. Later calls keep the values read the first time
            // even if EMRConfigDetails has changed since.
            if (_isSettingsLoaded == false)
            {
                // EMRConfigDetails must already be stored in AppContext as a string dictionary.
                // Missing keys leave the matching property null, which Validate later rejects.
                Dictionary<string, string> configData = AppContext.GetSetting<Dictionary<string, string>>("EMRConfigDetails");
                configData.TryGetValue("TOKENHOSTADDRESS", out string tokenHostAddress);
                configData.TryGetValue("ENTERPRISEID", out string enterpriseID);
                configData.TryGetValue("EMRUSERNAME", out string emrUsername);
                configData.TryGetValue("EMRPASSWORD", out string emrPassword);
                configData.TryGetValue("HOSTADDRESS", out string emrHostAddress);

                this.TokenHostAddress = tokenHostAddress;
                this.EnterpriseID = enterpriseID;
                this.EMRUsername = emrUsername;
                this.EMRPassword = emrPassword;
                this.HostAddress = emrHostAddress;
                // The store id comes from MyStoreInfo and replaces any StoreCode set earlier by a
                // caller.
                this._storeInfo = MyStoreInfo.Get();
                this.StoreCode = this._storeInfo.StoreId;
                // The timeout is in milliseconds, so 100000 gives each request up to 100 seconds.
                this.TimeOut = 100000;
                // The query values are appended as they are, without URL encoding. HostAddress
                // "H", store "S1" and enterprise "E1" give "H?storeId=S1&enterpriseId=E1".
                this._baseURL = this.HostAddress + "?storeId=" + StoreCode + "&enterpriseId=" + EnterpriseID;
                // The password is written as **** so the configuration trace never contains the
                // credential.
                Trace("EMR Config:TOKENHOSTADDRESS: " + TokenHostAddress + ",ENTERPRISEID: " + EnterpriseID + ",EMRUSERNAME: " + EMRUsername + ",EMRPASSWORD: ****" +
                        ",HOSTADDRESS: " + HostAddress + ",StoreID:" + StoreCode);
                // The flag is set only after every value has been assigned, so an exception
                // part-way leaves it false and the next call tries again.
                _isSettingsLoaded = true;
            }
        }
        
        /// <summary>
        /// Void Transaction 
        /// </summary>
        /// <param name="BillNo"></param>
        /// <param name="Billdate"></param>
        /// <param name="VoidDate"></param>
        /// <param name="CustomerMobile"></param>
        /// <param name="ISDCode"></param>
        public void SubmitVoidBill(string GUID, string BillNo, string Billdate, string VoidDate, string CustomerMobile, string ISDCode, string membershipNumber, 
            int IsEmployee, APITransactionLogInfo apiTransactionLogInfo, out string response)
        {
           
            try
            {
                // response starts empty and is filled with the raw reply only on a successful
                // void.
                response = string.Empty;
                // Both dates must parse with Convert.ToDateTime; a bad value ends in the catch
                // with an empty response and nothing recorded in the log object.
                string TransactionDate = Convert.ToDateTime(Billdate).ToString("yyyy-MM-dd HH:mm:ss");
                string VoidTransactionDate = Convert.ToDateTime(VoidDate).ToString("yyyy-MM-dd HH:mm:ss");

                // The bill number is sent as orderId, and both dates as yyyy-MM-dd HH:mm:ss,
                // together with action voidBill and type VOID.
                var jSonData = new
                {
                    GUID = GUID,
                    orderId = BillNo,
                    orderDate = TransactionDate,
                    voidDate = VoidTransactionDate,
                    customerMobile = CustomerMobile,
                    ISDCode = ISDCode,
                    membershipNumber=membershipNumber,
                    isEmployee = IsEmployee,
                    action = "voidBill",
                    type = "VOID"
                };

                string status = "";

                List<object> data = null;
                EMRApiError error;

                // The log object is tagged with the GUID, transaction type and API name before the
                // call, because the logging CallAPI overload fills only the request, reply and
                // times.
                apiTransactionLogInfo.TransactionGUID = GUID;
                apiTransactionLogInfo.TransactionType = "VOIDBILL";
                apiTransactionLogInfo.APIName = "VOID_BILL_SUBMIT";

                // The logging overload of CallAPI records the request, raw reply and times into
                // apiTransactionLogInfo.
                CallAPI(jSonData, apiTransactionLogInfo, out status, out data, out error);

                // Success 
                if (status == "2000")
                {
                    // Success 
                    var responseData = JsonConvert.DeserializeObject<SubmitVoidBillResponse>(data[0].ToString());

                    // On success the service's TrxId becomes the transaction's reference number.
                    apiTransactionLogInfo.APIReferenceNo = responseData.TrxId;
                    // The raw reply text stored by CallAPI is handed back as the result.
                    response = apiTransactionLogInfo.APIResponse;
                }
                else
                {
                    // Any non-2000 outcome shows a dialog with the error text as well as tracing
                    // it, and leaves response empty.
                    var message = "Tordarix EMR - Error \n\nBill void was unsuccessful due to Third Party Reason:" + error.ErrorMessage;
                    WindowsHelper.ShowMessage(message, MessageBoxIcon.Error);
                    Trace(string.Format("Tordarix EMR - Error \n\nBill void was unsuccessful due to Third Party Reason: Status: {0}, Error: {1}",status,error.ErrorMessage));
                    response = "";
                   
                }
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogError(ex);
                // An exception, such as a bad date or an error left null, returns an empty
                // response after logging it.
                response = "";
            }
        }

        /// <summary>
        /// Coupon confiramtion
        /// </summary>
        /// <param name="couponCode"></param>
        /// <param name="isSuccessful"></param>
        /// <param name="EMRresponse"></param>
        public void ConfirmCouponRedemption(string GUID,string couponCode, string customerMobile, string ISDCode, string membershipNumber, decimal amount, int IsEmployee, out bool iSSuccessful, out string EMRresponse)
        {
            try
            {
                // The outputs start as failure: no message and not successful.
                EMRresponse = string.Empty;
                iSSuccessful = false;
                // The coupon code is sent as CouponCode with a capital C, together with the GUID,
                // customer keys and amount; IsEmployee is not sent.
                var jSonData = new
                {
                    action = "ConfirmCouponRedemption",
                    CouponCode = couponCode,
                    customerMobile = customerMobile,
                    ISDCode = ISDCode,
                    GUID = GUID,
                    membershipNumber = membershipNumber,
                    amount = amount
                };
                string status = "";

                EMRApiError error;

                List<object> data = null;

                // CallAPI runs the token handling and up to three tries on 4011; only its status
                // decides the outcome here.
                CallAPI(jSonData, out status, out data, out error);

                // Success 
                if (status == "2000")
                {
                    // Success carries no data back; EMRresponse stays empty.
                    iSSuccessful = true;
                }
                else
                {
                    // On failure the service's error text is handed back in EMRresponse and
                    // iSSuccessful stays false.
                    Trace(string.Format("Tordarix EMR - Error \n\nCoupon confirmation failed in this transaction due to unsuccessful API call to Third Party. Status:{0}, Error:{1} ", status, error));
                    EMRresponse = error.ErrorMessage;
                    iSSuccessful = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and its message is returned as the response text with
                // iSSuccessful false.
                VeldeBex.Logger.LogError(ex);
                EMRresponse = ex.Message;
                iSSuccessful = false;
            }
        }

        /// <summary>
        /// Confirms a point redemption through CallAPI with action confirmPointRedemption.
        /// iSSuccessful is true only on status 2000, and on failure EMRresponse carries the
        /// service's error text or the exception message. The body sends the points, mobile, ISD
        /// code, GUID and OTP, but not membershipNumber or IsEmployee.
        /// </summary>
        public void ConfirmPointRedemption(string GUID, decimal pointToRedeem, string customerMobile, string ISDCode, string membershipNumber, 
                                            int IsEmployee,string OTP, out bool iSSuccessful, out string EMRresponse)
        {
            try
            {
                // Starts as a failure with no message; only status 2000 flips the flag.
                EMRresponse = string.Empty;
                iSSuccessful = false;
                // pointToRedeem is a decimal and is sent as a JSON number; the OTP is sent as otp.
                var jSonData = new
                {
                    action = "confirmPointRedemption",
                    pointToRedeem = pointToRedeem,
                    customerMobile = customerMobile,
                    ISDCode = ISDCode,
                    GUID = GUID,
                    otp = OTP
                };

                string status = "";

                EMRApiError error;

                List<object> data = null;

                // Uses the non-logging CallAPI, so no transaction log is written for this
                // confirmation.
                CallAPI(jSonData, out status, out data, out error);

                // Success 
                if (status == "2000")
                {
                    iSSuccessful = true;

                }
                else
                {
                    // The error text from CallAPI becomes EMRresponse, so the caller can show the
                    // service's reason.
                    Trace(string.Format("Tordarix EMR - Error \n\nRedemption point confirmation failed in this transaction due to unsuccessful API call to Third Party. Status:{0}, Error:{1}",status,error));
                    EMRresponse = error.ErrorMessage;
                    iSSuccessful = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a null error object, is logged and its message returned
                // with iSSuccessful false.
                VeldeBex.Logger.LogError(ex);
                EMRresponse = ex.Message;
                iSSuccessful = false;
            }
        }

        /// <summary>
        /// This is the complete block of code to make API calls
        /// </summary>
        /// <param name="dataToTransmit"></param>
        /// <param name="status"></param>
        /// <param name="data"></param>
        /// <param name="error"></param>
        private void CallAPI(object dataToTransmit, out string status, out List<object> data, out EMRApiError error)
        {
            // Sends one JSON body to _baseURL with a bearer token. Status 2000 with no error
            // object counts as success; on error code 4011 the token is dropped and the body
            // resent, up to three attempts, one second apart. Codes 652 and 9999 stop at once.
            // Transport failures and local errors come back as status "" with an error built from
            // 9999 and the exception message, and callers treat any status other than 2000 as
            // failure.
            try
            {
                // error starts as a success placeholder; a reply without an error object
                // overwrites it with null.
                error = new EMRApiError("2000", "EMR API call successful.");
                Trace("NEW CALL: ");
                int retryCount = 0;
                string msg;
                // Invalid configuration returns status "" and an error built from 9999, without
                // contacting the service.
                if (!Validate(out msg))
                {
                    status = "";
                    error = new EMRApiError("9999", "Tordarix POS - Error \n\nEMR Configuration could not be validated. Please check in Tordarix HO and sync");
                    data = null;
                    return;
                }

                // Ensure that we have the proper JSON from this object
                string json = JsonConvert.SerializeObject(dataToTransmit);
                EMRApiResponse responseObj = null;
                status = "";

                // count is the number of the attempt being made, starting at 1. On a 4011 it is
                // incremented, and once it passes 3 the method returns, so at most three requests
                // are sent.
                int count = 1;
                try
                {
                    // Each pass gets the token again, so after a 4011 has removed EMRTOKEN the
                    // next pass fetches a new one.
                    while(true)
                    {
                        // Get the token
                        string emrMessage = string.Empty;

                        // A token failure ends the call at once, with the token service's reason
                        // appended to the error text.
                        string emrToken = GenerateToken(out emrMessage);
                        if (string.IsNullOrEmpty(emrToken) == true)
                        {
                            status = "";
                            error = new EMRApiError("9999", "Tordarix EMR - Error \n\nGeneration of authentication token failed in EMR. Reason: " + emrMessage);
                            data = null;
                            return;
                        }

                        // Create webrequest
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_baseURL);
                        // The request is built fresh on every pass because an HttpWebRequest can
                        // be sent only once.
                        request.ContentType = "application/json";
                        request.Method = "POST";
                        request.Timeout = TimeOut;
                        request.Headers.Add("Authorization", "Bearer " + emrToken.Trim());

                        // Log the request
                        Trace("Request JSON : " + json);
                        Trace("Request serialized: " + request.ToString());

                        using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                        {
                            streamWriter.Write(json);
                        }

                        string httpResponse = string.Empty;
                        // A non-2xx HTTP reply throws WebException here, which ends the loop
                        // without retry.
                        using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                        {
                            httpResponse = streamReader.ReadToEnd();
                        }

                        Trace("Response JSON : " + httpResponse);

                        // We have a response from the server here - check the status
                        responseObj = JsonConvert.DeserializeObject<EMRApiResponse>(httpResponse);

                        // The out values take the reply's fields at once, so an early return below
                        // still hands back what the service sent.
                        status = responseObj.Status;
                        error = responseObj.Error;
                        data = responseObj.Data;

                        // Check for issues with the API and EMR call

                        if ((error != null))
                        {
                            // EMR returned an error - check what it is
                            if (responseObj.Error.ErrorCode == "4011") // Invalid Security Token
                            {
                                // The first 4011 is traced as an expired token, and later ones as
                                // failed token generation.
                                string message = (count == 1) ? "Tordarix EMR - Error \n\nSecurity token expired for the Third Party. Please try after some time." : "Security token generation unsuccessful.";

                                Trace(string.Format("{0}. API call failed. Try: {1}\nResponse: {2}", message, count.ToString(), httpResponse));
                                // Remove token from settings and try again
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                // Three consecutive 4011 replies make count 4 and end the call
                                // with the last reply's status, data and error, so the caller sees
                                // error code 4011.
                                ++count;
                                if (count > 3)
                                    return;
                                // Waits one second before the next attempt, blocking the calling
                                // thread.
                                Thread.Sleep(1000);     // Wait for 1 second and try again
                            }
                            else if (responseObj.Error.ErrorCode == "652") // INVALID BILL
                            {
                                // Invalid bill - no need to try again
                                Trace("ERROR: API call failed.");
                                Trace("Error: " + responseObj.Error + " Desc: " + responseObj.Error.ErrorMessage);

                                // Status is forced to "652" and data cleared so the caller sees a
                                // definite failure for this code without any retry.
                                status = "652";
                                data = null;
                                error = responseObj.Error;
                                return;
                            }
                            else if (responseObj.Error.ErrorCode == "9999")
                            {
                                Trace("ERROR: API call failed.");
                                Trace("Error: " + responseObj.Error + " Desc: " + responseObj.Error.ErrorMessage);
                                // A 9999 from the service is passed through as status 9999 without
                                // retry.
                                status = "9999";
                                data = null;
                                error = responseObj.Error;
                                return;
                            }
                            else
                            {
                                // Any other error given by EMR
                                return;
                            }
                        }
                        else
                        {
                            // Success
                            status = responseObj.Status;
                            // status, error and data already hold the reply's values; the loop
                            // ends and they are returned unchanged.
                            error = responseObj.Error;
                            data = responseObj.Data;
                            break;
                        }
                    }
                }
                catch (WebException webEx)
                {
                    // Transport and HTTP errors are traced with the endpoint and the formatted
                    // exception, then returned as status "" with error code 9999.
                    Trace("ERROR: API call failed.");
                    Trace("Uri: " + _baseURL);
                    Trace(FormatWebException(webEx));

                    status = "";
                    data = null;
                    error = new EMRApiError("9999", webEx.Message);
                }
            }
            catch (Exception ex)
            {
                // Any other failure, such as an unparsable reply, is logged and returned as status
                // "" with error code 9999 and the exception message.
                VeldeBex.Logger.LogError(ex);

                status = "";
                data = null;
                error = new EMRApiError("9999", ex.Message);
            }
        }

        /// <summary>
        /// This is the complete block of code to make API calls
        /// </summary>
        /// <param name="dataToTransmit"></param>
        /// <param name="status"></param>
        /// <param name="data"></param>
        /// <param name="error"></param>
        private void CallAPI(object dataToTransmit, APITransactionLogInfo apiTransactionLogInfo, out string status, out List<object> data, out EMRApiError error)
        {
            // Same flow as the other CallAPI overload, plus transaction logging: RequestTime is
            // set before each send, and APIResponseTime, APIResponse, APIRequest and RequestTime
            // again after each reply. An unhandled error code returns status "" with data null,
            // while the other overload returns the reply's own values.
            try
            {
                error = new EMRApiError("2000", "EMR API call successful.");
                Trace("NEW CALL: ");
                int retryCount = 0;
                // data is set early so the out parameter is assigned even on the validation path.
                data = null;
                string msg;
                if (!Validate(out msg))
                {
                    status = "";
                    error = new EMRApiError("9999", "Tordarix POS - Error \n\nEMR Configuration could not be validated. Please check in Tordarix HO and sync");
                    data = null;
                    return;
                }

                // Ensure that we have the proper JSON from this object
                string json = JsonConvert.SerializeObject(dataToTransmit);
                EMRApiResponse responseObj = null;
                status = "";

                int count = 1;
                try
                {
                    while (true)
                    {
                        // Get the token
                        string emrMessage = string.Empty;

                        string emrToken = GenerateToken(out emrMessage);
                        if (string.IsNullOrEmpty(emrToken) == true)
                        {
                            status = "";
                            error = new EMRApiError("9999", "Tordarix EMR - Error \n\nGeneration of authentication token failed in EMR. Reason: " + emrMessage);
                            data = null;
                            // On a token failure the log object's response is the token service's
                            // reason, and nothing else in the log object is filled.
                            apiTransactionLogInfo.APIResponse = emrMessage;
                            return;
                        }

                        // Create webrequest
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_baseURL);
                        request.ContentType = "application/json";
                        request.Method = "POST";
                        request.Timeout = TimeOut;
                        // The token is trimmed before it is placed in the Authorization header.
                        request.Headers.Add("Authorization", "Bearer " + emrToken.Trim());

                        // Log the request
                        Trace("Request JSON : " + json);
                        Trace("Request serialized: " + request.ToString());

                        // Add to the transaction log
                        apiTransactionLogInfo.RequestTime = DateTime.Now;

                        using (var streamWriter = new StreamWriter(request.GetRequestStream()))
                        {
                            streamWriter.Write(json);
                        }

                        string httpResponse = string.Empty;
                        using (var streamReader = new StreamReader(request.GetResponse().GetResponseStream()))
                        {
                            httpResponse = streamReader.ReadToEnd();
                        }

                        // The reply time is recorded as soon as the body has been read, before
                        // parsing.
                        apiTransactionLogInfo.APIResponseTime = DateTime.Now;

                        Trace("Response JSON : " + httpResponse);

                        // We have a response from the server here - check the status
                        responseObj = JsonConvert.DeserializeObject<EMRApiResponse>(httpResponse);

                        // The reply's values go straight into the out parameters, so the early
                        // returns below keep the service's error object.
                        status = responseObj.Status;
                        error = responseObj.Error;
                        data = responseObj.Data;

                        // Add to the transaction log 
                        apiTransactionLogInfo.APIResponse = httpResponse;
                        // RequestTime is overwritten here with the time after the reply, so the
                        // final log entry holds the post-reply time in both time fields.
                        apiTransactionLogInfo.RequestTime = DateTime.Now;
                        apiTransactionLogInfo.APIRequest = json;

                        // Check for issues with the API and EMR call

                        if ((error != null))
                        {
                            // EMR returned an error - check what it is
                            if (responseObj.Error.ErrorCode == "4011") // Invalid Security Token
                            {
                                // Each 4011 is traced with the attempt number and the raw reply
                                // before the cached token is removed.
                                string message = (count == 1) ? "Tordarix EMR - Error \n\nSecurity token expired for the Third Party. Please try after some time." : "Security token generation unsuccessful.";

                                Trace(string.Format("{0}. API call failed. Try: {1}\nResponse: {2}", message, count.ToString(), httpResponse));
                                // Remove token from settings and try again
                                AppContext.RemoveSetting<string>("EMRTOKEN");
                                // After the third 4011 count is 4 and the call returns with the
                                // last reply's status and error, while the log object keeps that
                                // last reply.
                                ++count;
                                if (count > 3)
                                    return;
                                Thread.Sleep(1000);     // Wait for 1 second and try again
                            }
                            else if (responseObj.Error.ErrorCode == "652") // INVALID BILL
                            {
                                // Invalid bill - no need to try again
                                Trace("ERROR: API call failed.");
                                Trace("Error: " + responseObj.Error + " Desc: " + responseObj.Error.ErrorMessage);

                                status = "652";
                                data = null;
                                error = responseObj.Error;
                                return;
                            }
                            else if (responseObj.Error.ErrorCode == "9999")
                            {
                                Trace("ERROR: API call failed.");
                                Trace("Error: " + responseObj.Error + " Desc: " + responseObj.Error.ErrorMessage);
                                status = "9999";
                                data = null;
                                error = responseObj.Error;
                                return;
                            }
                            else
                            {
                                // Any other error given by EMR
                                Trace("Error: " + responseObj.Error + " Desc: " + responseObj.Error.ErrorMessage);
                                // Unlike the other overload, an unhandled error code returns
                                // status "" and no data, but keeps the service's error object for
                                // the caller's message.
                                status = "";
                                data = null;
                                return;
                            }
                        }
                        else
                        {
                            // Success
                            break;
                        }
                    }
                }
                catch (WebException webEx)
                {
                    Trace("ERROR: API call failed.");
                    Trace("Uri: " + _baseURL);
                    Trace(FormatWebException(webEx));

                    status = "";
                    data = null;
                    // An HTTP or transport failure is returned as error code 9999, and its message
                    // is recorded as the transaction's response.
                    error = new EMRApiError("9999", webEx.Message);

                    // Add to the transaction log 
                    apiTransactionLogInfo.APIResponse = webEx.Message;
                }
            }
            catch (Exception ex)
            {
                // Any other exception is logged, returned with code 9999 and recorded in the log
                // object.
                VeldeBex.Logger.LogError(ex);

                status = "";
                data = null;
                error = new EMRApiError("9999", ex.Message);

                // Add to the transaction log 
                apiTransactionLogInfo.APIResponse = ex.Message;
            }
        }

        /// <summary>
        /// This class extracts the inner and base exception of the web exceptoin, and returns a string containing it
        /// </summary>
        /// <param name="webEx"></param>
        /// <returns></returns>
        private string FormatWebException(WebException webEx)
        {
            // GetBaseException returns the innermost exception, or the WebException itself when
            // there is no inner exception, so the base line can repeat the top-level message.
            Exception baseExp = webEx.GetBaseException();
            Exception innerExp = webEx.InnerException;
            string innerBase = "";
            // Missing inner or base exceptions contribute empty text; the two parts are joined
            // with a newline.
            String innerString = (innerExp == null) ? "" : "Inner exception: " + innerExp.Message;
            String baseString = (baseExp == null) ? "" : "Base exception: " + baseExp.Message;
            innerBase = innerString + "\n" + baseString;
            String err = "";

            // The WebException status, such as Timeout or ProtocolError, comes first and tells a
            // connection failure apart from an HTTP error reply.
            err += "Status = " + webEx.Status.ToString();
            err += "Message: " + webEx.Message;
            if (!string.IsNullOrEmpty(innerBase))
                err += innerBase;
            // The null-conditional operator keeps this line working when there is no response, as
            // with a timeout or DNS failure.
            err += "Response: " + webEx.Response?.ToString();

            // Exception.Data is never null for a standard exception, so this block always adds the
            // header line followed by any entries.
            if (webEx.Data != null)
            {
                err += "Exception data: \n";
                foreach (KeyValuePair<object, object> exData in webEx.Data)
                {
                    err += "\tKey:" + exData.Key.ToString() + " Value: " + exData.Value.ToString();
                }
            }
            // Returns one text for the trace log; no separators are placed between the parts.
            return err;
        }

        /// <summary>
        /// Determines whether [is EMR token generated].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is EMR token generated]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsEMRTokenGenerated()
        {
            // Reports whether EMRTOKEN is cached in AppContext. Any exception from the settings
            // store counts as no token, so GenerateToken then requests a new one.
            try
            {
                return AppContext.HasSettings<string>("EMRTOKEN");
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogToFile("EMR TOKEN not found in global cache. Error : " + ex.Message);
                // The failure is written to the log file, and false sends the caller down the path
                // that requests a new token.
                return false;
            }
        }

        /// <summary>
        /// Gets the EMR token.
        /// </summary>
        /// <returns></returns>
        private string GetEMRToken()
        {
            // Returns the cached EMRTOKEN value, or null when reading it throws; the failure goes
            // to the log file.
            try
            {
                return AppContext.GetSetting<string>("EMRTOKEN");
            }
            catch (Exception ex)
            {
                VeldeBex.Logger.LogToFile("EMR TOKEN not found in global cache. Error : " + ex.Message);
                // Null, not an empty string, signals that the token could not be read.
                return null;
            }
        }

        #endregion
    }
}
