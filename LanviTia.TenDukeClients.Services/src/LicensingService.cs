/*
 * Keeps per-machine license state for a desktop client, both from a local license file and from
 * the licensing server. The constructor sets up an OAuth configuration whose signer key comes from
 * an embedded key set, so stored license tokens can be checked offline.
 * RefreshLicenseFromServerAsync signs the user in, assigns this machine's hardware id to every
 * licensed item of the matching entitlement, and then downloads offline tokens. Those tokens are
 * written to the license file, and LoadLicenseFile reads them back into the feature dictionary.
 * That dictionary drives the base-feature checks and ActivationState, with a base64 trial file as
 * the fallback when no base license is found.
 */
using LanviTia.TenDukeClients.DesktopCommon.Enum;
using LanviTia.TenDukeClients.DesktopCommon.Interfaces;
using LanviTia.TenDukeClients.Services.Clients;
using LanviTia.TenDukeClients.Services.Helpers;
using LanviTia.TenDukeClients.Services.Interfaces;
using LanviTia.TenDukeClients.Services.Models;
using DeviceId;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.TenDukeClients.DesktopCommon.Util;
using Tenduke.Client.Authorization;
using Tenduke.Client.Config;
using Tenduke.Client.Util;

namespace LanviTia.TenDukeClients.Services
{
    public partial class LicensingService : ILicensingService, IAccessTokenGetter
    {
        /// <summary>
        /// Text that the base feature's key must contain, ignoring case, both in the license file's
        /// feature keys and in server entitlement names.
        /// </summary>
        private readonly string _baseFeatureName;
        private readonly string _baseUri;
        private readonly IEntClient _entClient;
        /// <summary>
        /// Number of days in the trial that StartTrialMode begins, also added to the check date by
        /// IsBaseFeatureLicensed.
        /// </summary>
        private readonly int _trialPeriodDays;

        /// <summary>
        /// Compared with the "hw" claim of each license token, and sent to the server when
        /// assigning and fetching offline tokens.
        /// </summary>
        private readonly string _hardwareId;
        private readonly string _localDataPath;
        private readonly ILogger _logger;
        /// <summary>
        /// Set only by RefreshLicenseFromServerAsync after authorization succeeds;
        /// DownloadOfflineToken depends on it having been set first.
        /// </summary>
        private TenDukeApiClient _tenDukeApiClient;

        /// <summary>
        /// Feature key to status, cleared and rebuilt on every LoadLicenseFile call, so it reflects
        /// only the last file read.
        /// </summary>
        private readonly Dictionary<string, FeatureStatus> _licensedFeatures = new Dictionary<string, FeatureStatus>();

        internal LicensingService(ILogger logger, IEntClient entClient, string baseUri, string clientId, string redirectUri, string scope, bool showRememberMe, bool allowInsecureCerts, string localDataPath,
            string hardwareId, string baseFeatureName, int trialPeriodDays)
        {
            _logger = logger;
            _entClient = entClient;
            _baseUri = baseUri;
            _localDataPath = localDataPath;
            _hardwareId = hardwareId;
            _baseFeatureName = baseFeatureName;
            _trialPeriodDays = trialPeriodDays;

            logger.LogDebug($"	{nameof(logger)}: {logger}");
            logger.LogDebug($"	localDataPath: {localDataPath}");
            logger.LogDebug($"	baseFeatureName: {baseFeatureName}");

            var oAuthConfig = new AuthorizationCodeGrantConfig
            {
                AuthzUri = $"{baseUri}/user/oauth20/authz",
                TokenUri = $"{baseUri}/user/oauth20/token",
                UserInfoUri = $"{baseUri}/user/info",
                ClientID = clientId,
                ClientSecret = string.Empty,
                RedirectUri = redirectUri,
                Scope = scope,
                ShowRememberMe = showRememberMe,
                UsePkce = true,
                AllowInsecureCerts = allowInsecureCerts
            };

            logger.LogDebug("Creating LicensingService:");
            logger.LogDebug($"	baseUri: {baseUri}");
            logger.LogDebug($"	clientId: {clientId}");
            logger.LogDebug($"	redirectUri: {redirectUri}");
            logger.LogDebug($"	scope: {scope}");
            logger.LogDebug($"	{nameof(showRememberMe)}: {showRememberMe}. {nameof(allowInsecureCerts)}: {allowInsecureCerts}");

            // Picks the embedded key set by environment: a base URI containing "id-dev" or
            // "id-beta" gets that environment's keys, and any other URI gets the default set.
            var fileName = "LanviTia.TenDukeClients.DesktopCommon.resources.jwks.json";
            if (baseUri.Contains("id-dev"))
            {
                fileName = "LanviTia.TenDukeClients.DesktopCommon.resources.jwks-dev.json";
            }
            else if (baseUri.Contains("id-beta"))
            {
                fileName = "LanviTia.TenDukeClients.DesktopCommon.resources.jwks-beta.json";
            }

            var publicKeyFileStream = new StreamReader(typeof(LoaderFileUtil).Assembly.GetManifestResourceStream(fileName));

            // Only the first key in the set is used; it becomes the signer key against which
            // LoadLicenseFile checks token signatures before any server contact.
            var publicKey = CryptoUtil.JsonWebKeyPublicToRSA(JsonWebKeySet.Create(publicKeyFileStream.ReadToEnd()).Keys.First());
            oAuthConfig.SignerKey = publicKey;

            _entClient.OAuthConfig = oAuthConfig;
            TrialPeriodDaysRemaining = 0;
        }

        /// <summary>
        /// Empty string, not null, when no authorization or token response exists yet.
        /// </summary>
        public string AccessToken => _entClient?.Authorization?.AccessTokenResponse?.AccessToken ?? string.Empty;

        /// <summary>
        /// Time received plus ExpiresIn seconds, e.g. received at 10:00 with ExpiresIn 3600 gives
        /// 11:00; DateTimeOffset.MinValue when nothing has been received.
        /// </summary>
        public DateTimeOffset AccessTokenExpiration => _entClient?.Authorization?.Received?.AddSeconds(_entClient?.Authorization?.AccessTokenResponse?.ExpiresIn ?? 0) ?? DateTimeOffset.MinValue;

        public Task RefreshAccessTokenAsync(CancellationToken cancellationToken = default)
        {
            return Task.Run(((dynamic)_entClient.Authorization).RefreshAuthorization(cancellationToken));
        }

        public ActivationState ActivationState { get; private set; }

        /// <summary>
        /// True for a perpetual base license, which has no expiration date. For a dated base
        /// license it is true only when the expiry lies more than the trial period beyond the check
        /// date. For example, with 30 trial days and a check date of 1 March, an expiry of 1 April
        /// is later than 31 March and yields true, while an expiry of 20 March yields false.
        /// </summary>
        public bool IsBaseFeatureLicensed(DateTimeOffset? currentDate = default)
        {
            if (GetBaseFeatureExpiration(out var expirationDate))
            {
                if (expirationDate != null)
                {
                    var blockDate = expirationDate > (currentDate ?? DateTimeOffset.Now).AddDays(_trialPeriodDays);
                    return blockDate;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Only Normal and Perpetual count as licensed here; the stored expiration date of a Normal
        /// feature is not compared with any date.
        /// </summary>
        public bool IsFeatureLicensed(string featureName, DateTimeOffset? currentDate = default)
        {
            if (!_licensedFeatures.ContainsKey(featureName))
            {
                return false;
            }

            var featureStatus = _licensedFeatures[featureName].StatusType;
            var isLicensed = featureStatus == FeatureStatusType.Normal || featureStatus == FeatureStatusType.Perpetual;
            return isLicensed;
        }

        public IReadOnlyDictionary<string, FeatureStatus> LicensedFeatures => _licensedFeatures;

        public void LoadLicenseFile(string localDataPath = null, DateTimeOffset? currentDate = default)
        {
            var licFilePath = Path.Combine(localDataPath ?? _localDataPath, LicenseFileName);
            // Clearing before parsing means a missing file or a parse exception leaves only the
            // features added before the failure.
            _licensedFeatures.Clear();
            if (File.Exists(licFilePath))
            {
                try
                {
                    _logger?.LogDebug("Reading License File");
                    var licLines = File.ReadAllLines(licFilePath);
                    // A file with fewer than two lines, bad base64 or a user line without a '|'
                    // throws here and is caught below, leaving the feature dictionary empty.
                    var userInfoLicenseBytes = Convert.FromBase64String(licLines[0]);
                    var userInfoLic = Encoding.UTF8.GetString(userInfoLicenseBytes).Split('|');
                    UserFullName = userInfoLic[0];
                    OrganizationName = userInfoLic[1];

                    var licensedNamesBytes = Convert.FromBase64String(licLines[1]);
                    var licensedNamesDecodedString = Encoding.UTF8.GetString(licensedNamesBytes);
                    var licensedItems = JsonConvert.DeserializeObject<List<LicensedItem>>(licensedNamesDecodedString);
                    _logger?.LogDebug("	{0} - {1}", UserFullName, OrganizationName);

                    foreach (var encoded in licLines.Skip(2))
                    {
                        // Each token's signature is checked against the current signer key, which
                        // is either the embedded key or the one RefreshLicenseFromServerAsync
                        // fetched.
                        var payload = JwtUtil.ReadPayload(encoded, ((IBrowserBasedAuthorizationConfig)_entClient.OAuthConfig).SignerKey);
                        var payloadDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(payload);
                        payloadDict.TryGetValue("lic", out var licId);
                        var licensedItem = licensedItems.FirstOrDefault(l => l.id == licId);
                        if (payloadDict.TryGetValue("hw", out var machineId))
                        {
                            // The feature name is the first payload key containing "feature" or
                            // "base", ignoring case; a token with a "hw" claim but no such key
                            // adds nothing.
                            var lastKeyName = payloadDict.Keys.FirstOrDefault(s => s.Contains("feature", StringComparison.OrdinalIgnoreCase) || s.Contains("base", StringComparison.OrdinalIgnoreCase));

                            _logger?.LogDebug("	{0} - {1}, {2}", lastKeyName, FeatureStatusType.HardwareIdMismatch, machineId);
                            if (lastKeyName != null)
                            {
                                // Checks run in order: a hardware mismatch wins over everything,
                                // then an unknown licensed item, then a default validUntil meaning
                                // no end date (Perpetual), and otherwise Normal with that date.
                                if (machineId != _hardwareId)
                                {
                                    _licensedFeatures.AddOrUpdate(lastKeyName, new FeatureStatus(FeatureStatusType.HardwareIdMismatch));
                                }
                                else if (licensedItem == null)
                                {
                                    _licensedFeatures.AddOrUpdate(lastKeyName, new FeatureStatus(FeatureStatusType.DoesNotExist));
                                }
                                else if (licensedItem.validUntil == default(DateTimeOffset))
                                {
                                    _licensedFeatures.AddOrUpdate(lastKeyName, new FeatureStatus(FeatureStatusType.Perpetual));
                                }
                                else
                                {
                                    _licensedFeatures.AddOrUpdate(lastKeyName, new FeatureStatus(FeatureStatusType.Normal, licensedItem.validUntil));
                                }
                            }
                        }
                        else
                        {
                            // Tokens without a "hw" claim are treated as server error responses
                            // and are identified by a key containing "errorCode".
                            var errorKeyName = payloadDict.Keys.FirstOrDefault(s => s.Contains("errorCode", StringComparison.OrdinalIgnoreCase));
                            if (errorKeyName == null)
                            {
                                _logger?.LogDebug("	X2: {0} - No Error Code Key Name", licId);
                                continue;
                            }

                            payloadDict.TryGetValue(errorKeyName, out var verb);
                            // Only a "licenseExpired" code is recorded; any other code, or a
                            // missing value, skips the token.
                            if (verb?.Equals("licenseExpired", StringComparison.OrdinalIgnoreCase) != true)
                            {
                                _logger?.LogDebug("	X1: {0} - {1}", licId, verb);
                                continue;
                            }

                            // Derives the feature name from the error key, e.g.
                            // "FooBase_errorCode" becomes "FooBase", so expired features share
                            // keys with valid ones.
                            var lastKeyName = errorKeyName.Replace("_errorCode", string.Empty);
                            _licensedFeatures.AddOrUpdate(lastKeyName, new FeatureStatus(FeatureStatusType.Expired, licensedItem?.validUntil));
                            _logger?.LogDebug("	X3: {0} - {1}", lastKeyName, verb);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any parse, signature or JSON failure ends reading of the remaining lines,
                    // but the activation state below is still computed.
                    _logger?.LogError(ex, "Could not load stored license");
                }
            }
            else
            {
                _logger?.LogError("License File could not be found " + licFilePath);
            }

            // A date is returned here for a Normal or an Expired base feature, which lets a dated
            // but unlicensed base license count as Trial below.
            GetBaseFeatureExpiration(out var trialExpirationDate);
            var isLicensed = IsBaseFeatureLicensed();

            if (isLicensed)
            {
                ActivationState = ActivationState.Activated;
                return;
            }

            if (trialExpirationDate != null)
            {
                ActivationState = ActivationState.Trial;
                return;
            }

            // Trial file contents are base64 of "Trial Started|<start time>", as written by
            // StartTrialMode; segment 1 is the start time.
            var trialFilePath = Path.Combine(_localDataPath, TrialFileName);
            if (File.Exists(trialFilePath))
            {
                var trialBytes = Convert.FromBase64String(File.ReadAllText(trialFilePath));
                var fileDecoded = Encoding.UTF8.GetString(trialBytes);
                var trialFileLines = fileDecoded.Split('|');
                if (trialFileLines.Length > 1)
                {
                    if (DateTimeOffset.TryParse(trialFileLines[1], out var startedDate))
                    {
                        // Whole days elapsed, truncated. For example, with 30 trial days and a
                        // start 12.7 days ago, daysPassed is 12 and 18 days remain.
                        var daysPassed = (DateTimeOffset.Now - startedDate).Days;
                        if (daysPassed < _trialPeriodDays)
                        {
                            TrialPeriodDaysRemaining = _trialPeriodDays - daysPassed;
                            ActivationState = ActivationState.TrialExpiringSoon;
                            return;
                        }
                    }
                    else
                    {
                        ActivationState = ActivationState.Unactivated;
                        return;
                    }
                    // Reached when the parsed start date is at least the trial period ago.
                    ActivationState = ActivationState.ExpiredTrial;
                    return;
                }
                ActivationState = ActivationState.Unactivated;
                return;
            }
            ActivationState = ActivationState.Unactivated;
        }

        public string LocalDataPath => _localDataPath;

        public string OrganizationName { get; private set; }

        /// <summary>
        /// Runs each server step in order and returns the first failure as a LicensingResult. The
        /// steps are the connectivity check, fetching the signer key, authorization, the user's
        /// first organization, the first entitlement whose name contains the base feature name, and
        /// the licensed items with free seats. Only after every assignment succeeds does it
        /// download offline tokens and reload the license file.
        /// </summary>
        public async Task<LicensingResult> RefreshLicenseFromServerAsync(Func<bool> askUserAssignToThisMachine, CancellationToken cancellationToken = default, string localDataPath = null)
        {
            _logger?.LogDebug("Refreshing License From Server:");
            _logger?.LogDebug("	localDataPath: " + localDataPath);
            _logger?.LogDebug("	_baseFeatureName: " + _baseFeatureName);
            _logger?.LogDebug("	_hardwareId: " + _hardwareId);

            // Throws ArgumentNullException before any network activity when the callback is
            // missing.
            if (askUserAssignToThisMachine == null)
            {
                throw new ArgumentNullException(nameof(askUserAssignToThisMachine), "you must assign " + nameof(askUserAssignToThisMachine));
            }

            if (!await NetworkUtilities.CheckForInternetConnection(10_000, _baseUri))
            {
                _logger?.LogError("No Internet");
                return LicensingResult.NoInternet;
            }

            // Replaces the embedded signer key with the first key published by the server, so
            // tokens downloaded afterwards, and later file loads, are checked against it.
            var publicKey = await CryptoUtil.ReadFirstRsaPublicKey($"{_baseUri}/user/.well-known/jwks.json", new HttpClient()).ConfigureAwait(true);
            ((AuthorizationCodeGrantConfig)_entClient.OAuthConfig).SignerKey = publicKey.RSAKey;

            // An ID token is required because its subject is used as the user id for every API
            // call below.
            _entClient.AuthorizeSync();
            if (_entClient?.Authorization?.AccessTokenResponse?.IDTokenObject == null)
            {
                return LicensingResult.Not_Authorized;
            }

            // Passes this service as the token source, so API calls use the access token exposed
            // above.
            _tenDukeApiClient = new TenDukeApiClient(_baseUri, this);

            var userId = _entClient.Authorization.AccessTokenResponse.IDTokenObject.Subject;
            var organizations = await _tenDukeApiClient.GetOrganizationsForUser(userId, cancellationToken).ConfigureAwait(true);
            // Only the user's first organization is considered.
            var organization = organizations.FirstOrDefault();
            if (organization == null)
            {
                return LicensingResult.No_Organization;
            }

            var entitlements = (await _tenDukeApiClient.GetEntitlementsForOrganization(organization.Id, cancellationToken).ConfigureAwait(true)).ToList();
            if (!entitlements.Any(e => e.Name.Contains(_baseFeatureName, StringComparison.OrdinalIgnoreCase)))
            {
                return LicensingResult.No_Base_Entitlement_In_Org;
            }

            var foundEntitlement = entitlements.FirstOrDefault(e => e.Name.Contains(_baseFeatureName, StringComparison.OrdinalIgnoreCase));
            if (foundEntitlement == null)
            {
                return LicensingResult.No_Base_Entitlement_In_Org;
            }

            var licensedItems = (await _tenDukeApiClient.GetLicensedItemsForEntitlement(organization.Id, foundEntitlement.Id, cancellationToken)).ToList();
            // Fails if any licensed item has seatsTaken greater than or equal to seatsTotal, e.g.
            // 5 of 5 taken, even when other items still have free seats.
            if (!licensedItems.All(i => i.seatsTaken < i.seatsTotal))
            {
                _logger?.LogError("No Seats Left");
                return LicensingResult.No_Seats_Available;
            }

            _logger?.LogInformation("Creating Assignment for " + _hardwareId);

            var tokenClient = new TenDukeTokenClient(_baseUri, this);

            // Collects per-item failures, either an empty response or a non-blank value under a
            // key containing "errorTechnical", so every item is attempted before deciding.
            var errorsList = new List<string>();
            foreach (var item in licensedItems)
            {
                var assignment = JsonConvert.DeserializeObject<Dictionary<string, string>>(await tokenClient.AssignHardwareIdToLicense(item.licensedItem.name, _hardwareId, foundEntitlement.Id, cancellationToken));
                if (assignment != null)
                {
                    var technicalError = assignment.FirstOrDefault(kvp => kvp.Key.Contains("errorTechnical", StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrWhiteSpace(technicalError.Value))
                    {
                        errorsList.Add("Error for " + item.licensedItem.name + ": " + technicalError.Value);
                    }
                }
                else
                {
                    errorsList.Add("Invalid response for " + item.licensedItem.name);
                }
            }

            // Any assignment error ends with No_Seats_Available, and no offline token is
            // downloaded.
            if (errorsList.Any())
            {
                errorsList.ForEach(e => _logger?.LogError(e));
                return LicensingResult.No_Seats_Available;
            }

            _logger?.LogInformation("Assignment successful");
            // Passes an explicit path so the license file is written to, and reloaded from, the
            // caller's directory when one was given.
            await DownloadOfflineToken(userId, organization.Id, foundEntitlement.Id, licensedItems, cancellationToken, localDataPath ?? _localDataPath);
            return LicensingResult.Assigned;
        }

        /// <summary>
        /// Null both when the base feature is not licensed, including Expired ones that carry a
        /// date, and when it is Perpetual.
        /// </summary>
        public DateTimeOffset? BaseFeatureExpirationDate
        {
            get
            {
                if (!GetBaseFeatureExpiration(out var dateTimeOffset))
                {
                    return null;
                }

                return dateTimeOffset;
            }
        }

        /// <summary>
        /// Does nothing when the data directory is missing. Otherwise it removes any license file
        /// and any old trial file, then writes a fresh start time that LoadLicenseFile reads. The
        /// in-memory feature state is left unchanged until the next load.
        /// </summary>
        public void StartTrialMode()
        {
            if (!Directory.Exists(_localDataPath))
            {
                return;
            }
            var licFilePath = Path.Combine(_localDataPath, LicenseFileName);
            File.Delete(licFilePath);
            var trialFilePath = Path.Combine(_localDataPath, TrialFileName);
            File.Delete(trialFilePath);
            // The "O" round-trip format keeps the time zone offset, so DateTimeOffset.TryParse in
            // LoadLicenseFile can read it back.
            var trialFileContents = $"Trial Started|{DateTime.Now:O}";
            var encodedTrialFileContents = Convert.ToBase64String(Encoding.UTF8.GetBytes(trialFileContents));
            File.WriteAllText(trialFilePath, encodedTrialFileContents);
        }

        public int TrialPeriodDaysRemaining { get; private set; }

        public string UserFullName { get; private set; }


        /// <summary>
        /// Spaces become '+', e.g. "Pro Base" becomes "Pro+Base"; this form is used only when
        /// requesting offline tokens.
        /// </summary>
        private static string ConvertLicensedItemNameForHardware(LicensedItemsForEntitlement licensedItem)
        {
            return licensedItem.licensedItem.name.Replace(" ", "+");
        }

        /// <summary>
        /// Reverses GenerateEncodedHardwareId. It expects three '|' segments, rejoins the first two
        /// and recomputes their checksum, and returns null when the 8-hex-digit check value
        /// differs, compared case-insensitively. Input that is not base64 or has fewer than three
        /// segments throws.
        /// </summary>
        public static string DecodeHardwareId(string encodedHardwareId)
        {
            var fromBase64String = Convert.FromBase64String(encodedHardwareId);
            var decodedHardwareId = Encoding.UTF8.GetString(fromBase64String);
            var decodedHardwareIdSegments = decodedHardwareId.Split('|');
            var checkNumber = decodedHardwareIdSegments[2];
            decodedHardwareId = decodedHardwareIdSegments[0] + "|" + decodedHardwareIdSegments[1];
            var computed = Crc32.Compute(Encoding.UTF8.GetBytes(decodedHardwareId));
            if (!$"{computed:X8}".Equals(checkNumber, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return decodedHardwareId;
        }

        /// <summary>
        /// Writes the license file in the layout LoadLicenseFile parses: the encoded user line, the
        /// encoded licensed-item list, then one offline token per licensed item. It then reloads
        /// the file so the in-memory state matches.
        /// </summary>
        private async Task DownloadOfflineToken(string userId, string organizationId, string entitlementId, IEnumerable<LicensedItemsForEntitlement> licensedItems, CancellationToken cancellationToken = default,
            string localDataPath = null)
        {
            _logger?.LogInformation("Downloading Offline Token");

            var tokenClient = new TenDukeTokenClient(_baseUri, this);
            var tokens = new List<string>();

            var user = await _tenDukeApiClient.GetUser(userId, cancellationToken);
            var organization = await _tenDukeApiClient.GetOrganization(organizationId, cancellationToken);
            var userLine = user.FullName + "|" + organization.Name;
            var userLineEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(userLine));
            tokens.Add(userLineEncoded);

            var licensedNamesEncoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(licensedItems)));
            tokens.Add(licensedNamesEncoded);

            foreach (var licensedItem in licensedItems)
            {
                var licensedName = ConvertLicensedItemNameForHardware(licensedItem);
                var licenseToken = await tokenClient.GetOfflineToken(licensedName, _hardwareId, entitlementId, cancellationToken);
                tokens.Add(licenseToken);
            }

            // The first two lines are user and item data, so the count minus two is the number of
            // feature tokens.
            _logger?.LogInformation($"Added {tokens.Count - 2} features");

            File.WriteAllLines(Path.Combine(localDataPath ?? _localDataPath, LicenseFileName), tokens);

            LoadLicenseFile(localDataPath);
        }

        /// <summary>
        /// Appends "|" and the checksum of the hardware id as 8 uppercase hex digits, then
        /// base64-encodes the whole string.
        /// </summary>
        public static string GenerateEncodedHardwareId()
        {
            var hardwareId = GenerateHardwareId();
            var computed = Crc32.Compute(Encoding.UTF8.GetBytes(hardwareId));
            hardwareId = $"{hardwareId}|{computed:X8}";

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(hardwareId));
        }

        /// <summary>
        /// Finds the base feature as the first key that contains the configured name and ends with
        /// "Base", both ignoring case. It returns whether that feature counts as licensed, along
        /// with any expiration date. Normal yields true with a date, Perpetual yields true with
        /// null, Expired yields false with its date, and a missing key, DoesNotExist or
        /// HardwareIdMismatch yields false with null.
        /// </summary>
        private bool GetBaseFeatureExpiration(out DateTimeOffset? expirationDate)
        {
            var baseFeatureName = _licensedFeatures.Keys.FirstOrDefault(k => k.Contains(_baseFeatureName, StringComparison.OrdinalIgnoreCase) && k.EndsWith("Base", StringComparison.OrdinalIgnoreCase));

            if (baseFeatureName == null)
            {
                _logger?.LogDebug("{0}: No Base Feature", nameof(GetBaseFeatureExpiration));
                expirationDate = null;
                return false;
            }

            var featureStatus = _licensedFeatures[baseFeatureName];
            _logger?.LogDebug("{0}: Status: {1}", nameof(GetBaseFeatureExpiration), featureStatus.StatusType);
            switch (featureStatus.StatusType)
            {
                case FeatureStatusType.Normal:
                    expirationDate = featureStatus.ExpirationDate;
                    return true;
                case FeatureStatusType.Expired:
                    expirationDate = featureStatus.ExpirationDate;
                    return false;
                case FeatureStatusType.DoesNotExist:
                    expirationDate = null;
                    return false;
                case FeatureStatusType.Perpetual:
                    expirationDate = null;
                    return true;
                case FeatureStatusType.HardwareIdMismatch:
                    expirationDate = null;
                    return false;
                default:
                    // Any status not listed above throws instead of being treated as licensed or
                    // unlicensed.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Both files live directly in the local data directory.
        /// </summary>
        private const string LicenseFileName = "license.lic";
        private const string TrialFileName = "trial.lic";
    }
}
