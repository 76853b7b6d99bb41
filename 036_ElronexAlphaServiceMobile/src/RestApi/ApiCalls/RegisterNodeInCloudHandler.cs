/*
 * Registers this node with the cloud service over REST and answers with a
 * RegisterNodeInCloudResponse. Execute first checks the database for an existing registration for
 * the client id, then posts the code, name and client id. On success it requires six response
 * headers, saves the response body through IIotCertificate and stores a registration record built
 * from the headers. The REST service bus builds one instance and reuses it for each request, so
 * _clientId and _success persist between calls; GetAdditionalMessages reads the _success left by
 * the last Execute.
 */
namespace Elronex.AlphaService.Mobile.RestApi.ApiCalls
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;

    using Elronex.AlphaService.Contracts;
    using Elronex.AlphaService.Messages.Cloud;
    using Elronex.AlphaService.Mobile.Messages;
    using Elronex.Library;
    using Elronex.Library.Settings;

    using RestSharp;

    /// <summary>
    /// api call handler for <see cref="RegisterNodeInCloudHandler"/>
    /// </summary>
    public class RegisterNodeInCloudHandler : RestApiCallHandler<RegisterNodeInCloudRequest, RegisterNodeInCloudResponse>
    {
        /// <summary>
        /// Header names the cloud returns on success; they are matched by exact, case-sensitive
        /// name.
        /// </summary>
        private const String RESPONSE_HEADER_CLOUD_NODE_ID = "elronex-cloud-node-id";
        private const String RESPONSE_HEADER_CLIENT_ID = "elronex-client-id";
        private const String RESPONSE_HEADER_COMPANY_NAME = "elronex-company-name";
        private const String RESPONSE_HEADER_ENDPOINT_IOT = "elronex-iot-endpoint";
        private const String RESPONSE_HEADER_ENDPOINT_REST = "elronex-api-endpoint";
        private const String RESPONSE_HEADER_THING_NAME = "elronex-thing-name";

        /// <summary>
        /// All six must be present before GetHeader reads any of them, because GetHeader uses First
        /// and would throw on a missing one.
        /// </summary>
        private static readonly String[] REQUIRED_RESPONSE_HEADERS =
        {
            RESPONSE_HEADER_CLOUD_NODE_ID,
            RESPONSE_HEADER_CLIENT_ID,
            RESPONSE_HEADER_COMPANY_NAME,
            RESPONSE_HEADER_ENDPOINT_IOT,
            RESPONSE_HEADER_ENDPOINT_REST,
            RESPONSE_HEADER_THING_NAME
        };

        /// <summary>
        /// Relative to the base URL the RestClient was built with, which is the connection data's
        /// ConnectionString.
        /// </summary>
        const String RESOURCE = "api/service";

        /// <summary>
        /// gets the client id
        /// </summary>
        private readonly String _clientId;

        /// <summary>
        /// Set only at the end of Execute and read lazily by GetAdditionalMessages after the reply
        /// has gone out.
        /// </summary>
        private Boolean _success = false;

        /// <summary>
        /// constructs a new instance of <see cref="RegisterNodeInCloudHandler"/>
        /// </summary>
        /// <param name="serviceLocator"></param>
        public RegisterNodeInCloudHandler(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
            // The configured ClientId, else the system's unique id: the key the connection data looks up.
            this._clientId = this._serviceLocator.Resolve<ISettings>().Read(new MobileSettings()).ClientId ?? this._serviceLocator.Resolve<ICommonSettings>().UniqueSystemId;
        }

        /// <summary>
        /// executes the call
        /// </summary>
        /// <param name="args">the call args</param>
        /// <param name="message">the message</param>
        /// <returns>the reponse</returns>
        public override RegisterNodeInCloudResponse Execute(RestApiCallArgs args, RegisterNodeInCloudRequest message)
        {
            // Needed because the ALREADY_REGISTERED and failed-request paths return before the
            // final assignment; without this reset a previous SUCCESS would send a second
            // completion message.
            this._success = false;
            var response = new RegisterNodeInCloudResponse();

            try
            {
                Logger.Info("Registering node in cloud [name: {0}]", message.name);

                // Looks up the record by the same client id that StoreCloudRegistrationRecordInDb
                // writes, so a second registration attempt stops here without any web request.
                if (this.IsNodeAlreadyRegistered())
                {
                    Logger.Warn("Skipping registration -> Node '{0}' already registered", this._clientId);

                    response.state = RegisterNodeInCloudResponse.State.ALREADY_REGISTERED;

                    return response;
                }

                var request = new RestRequest(RESOURCE, Method.POST);
                request.AddParameter("code", message.code);
                request.AddParameter("name", message.name);
                // The node is identified to the cloud by the client id, the same key used for the
                // local database record.
                request.AddParameter("nodeId", this._clientId);

                var webResponse = args.RestClient.Execute(request);

                // A transport failure without an HTTP status also lands here and, having no
                // matching case, maps to FAILED.
                if (!webResponse.IsSuccessful)
                {
                    Logger.Error("Registering node in cloud failed: web request failed ({0})", webResponse.Content);

                    // 404 means the registration code was not recognized; any other non-timeout
                    // failure maps to FAILED.
                    switch (webResponse.StatusCode)
                    {
                        // Worked mapping: 404 gives INVALID_CREDENTIALS, 408 gives TIMEOUT, 500
                        // gives FAILED.
                        case HttpStatusCode.NotFound:
                            response.state = RegisterNodeInCloudResponse.State.INVALID_CREDENTIALS;
                            break;
                        case HttpStatusCode.RequestTimeout:
                            response.state = RegisterNodeInCloudResponse.State.TIMEOUT;
                            break;
                        default:
                            response.state = RegisterNodeInCloudResponse.State.FAILED;
                            break;
                    }

                    return response;
                }

                // Checked before anything is stored, so a response missing a header leaves neither
                // certificate nor database record behind.
                if (!this.HasValidHeaders(webResponse))
                {
                    Logger.Error("Registering node in cloud failed: Invalid headers", webResponse.Content);

                    // The exception is caught below and turns the state into FAILED.
                    throw new InvalidDataException("Invalid headers");
                }

                // The body is written before the database record; if storing the record throws,
                // the file stays written while the state becomes FAILED.
                this.StoreDownloadedDataToFile(webResponse.RawBytes);

                this.StoreCloudRegistrationRecordInDb(
                    this.GetHeader(webResponse, RESPONSE_HEADER_CLOUD_NODE_ID),
                    this.GetHeader(webResponse, RESPONSE_HEADER_CLIENT_ID),
                    message.name,
                    this.GetHeader(webResponse, RESPONSE_HEADER_COMPANY_NAME),
                    this.GetHeader(webResponse, RESPONSE_HEADER_THING_NAME),
                    this.GetHeader(webResponse, RESPONSE_HEADER_ENDPOINT_IOT),
                    this.GetHeader(webResponse, RESPONSE_HEADER_ENDPOINT_REST));

                Logger.Info("Registering node in cloud succeeded");

                // The node name echoes the request, while the customer name comes from the
                // company-name header.
                response.node_name = message.name;
                response.customer_name = this.GetHeader(webResponse, RESPONSE_HEADER_COMPANY_NAME);

                response.state = RegisterNodeInCloudResponse.State.SUCCESS;
            }
            catch (Exception ex)
            {
                Logger.Fatal("Registering node in cloud failed: {0}", ex.Message);

                // A state already set before the failure is kept; only UNKNOWN becomes
                // FAILED.
                if (response.state.Equals(
                    RegisterNodeInCloudResponse
                        .State
                        .UNKNOWN))
                {
                    response.state = RegisterNodeInCloudResponse.State.FAILED;
                }
            }

            // Only SUCCESS triggers the completion message, which makes the connection data reload.
            this._success = response.state == RegisterNodeInCloudResponse.State.SUCCESS;

            return response;
        }

        /// <summary>
        /// <see cref="IRestApiCallHandler"/>
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<object> GetAdditionalMessages()
        {
            // The iterator body runs only when enumerated; ProcessMessage enumerates it right
            // after Reply, so the completion message follows the response.
            if (this._success)
            {
                yield return
                new MobileMessageRegistrationComplete(this._success);
            }
        }

        /// <summary>
        /// stores the downloaded data 
        /// </summary>
        /// <param name="data">the binary data</param>
        protected virtual void StoreDownloadedDataToFile(Byte[] data)
        {
            this._serviceLocator.Resolve<IIotCertificate>().SaveToFile(data);
        }

        /// <summary>
        /// Returns the first header with the exact name; a null value becomes an empty string
        /// rather than null.
        /// </summary>
        private String GetHeader(IRestResponse webResponse, String headerName)
        {
            var value =
                webResponse.Headers.First(h => h.Name.Equals(headerName))
                    .Value;

            if (value != null)
            {
                return value.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns false on the first required name with no matching header, e.g. a response
        /// lacking only the thing-name header fails here.
        /// </summary>
        private Boolean HasValidHeaders(IRestResponse webResponse)
        {
            foreach (var headerName in REQUIRED_RESPONSE_HEADERS)
            {
                if (!webResponse.Headers.Any(
                    h => h.Name.Equals(headerName)))
                {
                    return false;
                }
            }

            return true;
        }

        private Boolean IsNodeAlreadyRegistered()
        {
            var info = this._serviceLocator.Resolve<IDatabaseShim>().GetCloudRegistrationInfo(this._clientId);

            return info != null;
        }

        /// <summary>
        /// The local key is always this handler's _clientId; the other values come from the cloud
        /// headers and the request's name.
        /// </summary>
        private void StoreCloudRegistrationRecordInDb(
            String cloudId,
            String customerId,
            String nodeName,
            String customerName,
            String iotThingName,
            String iotEndpoint,
            String restApiEndpoint)
        {
            this._serviceLocator.Resolve<IDatabaseShim>().StoreCloudRegistration(
                this._clientId,
                cloudId,
                customerId,
                nodeName,
                customerName,
                iotThingName,
                iotEndpoint,
                restApiEndpoint);
        }
    }
}
