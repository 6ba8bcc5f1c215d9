/*
 * Wraps three Refit-generated REST clients for the entitlement, identity and graph endpoints of
 * one host behind a single class that implements all three client interfaces. The constructor
 * builds each client from the same base URI plus its own path suffix. All three share one token
 * source: before each request the access token is refreshed if it expires within five minutes.
 * Most public methods forward their arguments unchanged to the matching client. A few build a
 * request body first or combine several responses, most notably GetProductPackages, which joins
 * three graph queries into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.TenDukeClients.Services.Interfaces;
using LanviTia.TenDukeClients.Services.Models;
using Refit;

namespace LanviTia.TenDukeClients.Services.Clients
{
    /// <summary>
    /// Callers can inject this single object wherever any of the three client interfaces is needed.
    /// Each interface member is routed to the Refit client built for that interface's API path.
    /// </summary>
    public class TenDukeApiClient : ITenDukeIdentityClient, ITenDukeEntitlementClient, ITenDukeEntitlementGraphClient
    {
        /// <summary>
        /// Shared by all three Refit clients through AuthorizationHeaderValueGetter, so a refresh
        /// made for one request also serves later requests on the other clients.
        /// </summary>
        private readonly IAccessTokenGetter _accessTokenGetter;
        /// <summary>
        /// Refit-generated client rooted at "/api/entitlement/v1" under the base URI.
        /// </summary>
        private readonly ITenDukeEntitlementClient _entitlementClient;
        /// <summary>
        /// Refit-generated client rooted at "/graph" under the base URI.
        /// </summary>
        private readonly ITenDukeEntitlementGraphClient _entitlementGraphClient;
        /// <summary>
        /// Refit-generated client rooted at "/api/idp/v1.exp" under the base URI.
        /// </summary>
        private readonly ITenDukeIdentityClient _identityClient;

        public TenDukeApiClient(string baseUri, IAccessTokenGetter accessTokenGetter)
        {
            _accessTokenGetter = accessTokenGetter;
            // Each client gets its own RefitSettings with the Newtonsoft JSON serializer and the
            // same header getter. Changing the serializer or auth behaviour therefore means
            // editing all three blocks.
            _entitlementClient = RestService.For<ITenDukeEntitlementClient>(
                $"{baseUri}/api/entitlement/v1",
                new RefitSettings(new NewtonsoftJsonContentSerializer())
                {
                    AuthorizationHeaderValueGetter = AuthorizationHeaderValueGetter
                });
            _identityClient = RestService.For<ITenDukeIdentityClient>(
                $"{baseUri}/api/idp/v1.exp",
                new RefitSettings(new NewtonsoftJsonContentSerializer())
                {
                    AuthorizationHeaderValueGetter = AuthorizationHeaderValueGetter
                });
            _entitlementGraphClient = RestService.For<ITenDukeEntitlementGraphClient>(
                $"{baseUri}/graph",
                new RefitSettings(new NewtonsoftJsonContentSerializer())
                {
                    AuthorizationHeaderValueGetter = AuthorizationHeaderValueGetter
                });
        }

        /// <summary>
        /// From here through UpdateEntitlementDescription, calls go to the entitlement client
        /// unchanged, cancellation token included. The returned task is the Refit task itself, so
        /// HTTP and deserialization errors surface to the caller when it awaits.
        /// </summary>
        public Task<Entitlement> CreateNewEntitlementForOrganization(string organizationId, Entitlement entitlement, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.CreateNewEntitlementForOrganization(organizationId, entitlement, cancellationToken);
        }

        public Task<TransactionContainer> ProvisionUserLicense(string userId, [Body] TransactionContainer transaction, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.ProvisionUserLicense(userId, transaction, cancellationToken);
        }

        public Task<IEnumerable<Entitlement>> GetEntitlementsForOrganization(string organizationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.GetEntitlementsForOrganization(organizationId, cancellationToken);
        }

        public Task<IEnumerable<LicensedItemsForEntitlement>> GetLicensedItemsForEntitlement(string organizationId, string entitlementId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.GetLicensedItemsForEntitlement(organizationId, entitlementId, cancellationToken);
        }

        public Task<IEnumerable<LicensedItemsForEntitlement>> GetLicensesAvailableForUser(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.GetLicensesAvailableForUser(userId, cancellationToken);
        }

        public Task<IEnumerable<LicenseUsedByUserResponse>> GetLicensesUsedByUser(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.GetLicensesUsedByUser(userId, cancellationToken);
        }

        public Task<Entitlement> UpdateEntitlementDescription(string organizationId, string entitlementId, Entitlement entitlement, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementClient.UpdateEntitlementDescription(organizationId, entitlementId, entitlement, cancellationToken);
        }

        /// <summary>
        /// The following members, up to GetProductPackagesIncludesLicensedItems, forward to the
        /// graph client in the same pass-through way.
        /// </summary>
        public Task<InitializeOrganizationLicensesResult> AddProductToEntitlement(string productName, ProductForEntitlement product, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.AddProductToEntitlement(productName, product, cancellationToken);
        }

        public Task<LicenseResponse> ChangeLicenseValidity(string licenseId, LicenseValidityChange licenseValidityChange, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.ChangeLicenseValidity(licenseId, licenseValidityChange, cancellationToken);
        }

        public Task<LicenseResponse> ChangeSeatCount(string licenseId, LicenseSeatCountChange licenseSeatCountChange, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.ChangeSeatCount(licenseId, licenseSeatCountChange, cancellationToken);
        }

        public Task<LicenseHardwareAssignment> CheckHardwareLicenseAssignment(string hardwareId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.CheckHardwareLicenseAssignment(hardwareId, cancellationToken);
        }

        public Task<RemoveEntitlementResponse> DeleteEntitlement(string entitlementId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.DeleteEntitlement(entitlementId, cancellationToken);
        }

        public Task<RemoveHardwareAssignmentResponse> DeleteHardwareAssignment(string leaseId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.DeleteHardwareAssignment(leaseId, cancellationToken);
        }

        public Task<InitializeOrganizationLicensesResult> DeleteLicenseFromEntitlement(string licenseId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.DeleteLicenseFromEntitlement(licenseId, cancellationToken);
        }

        public Task<LicenseProfileAssignmentConsumption> GetConsumptionInfoForEntitlement(string orgId, string entitlementId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetConsumptionInfoForEntitlement(orgId, entitlementId, cancellationToken);
        }

        public Task<HardwareInfoForEntitlementResponse> GetHardwareInfoForEntitlement(string orgId, string entitlementId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetHardwareInfoForEntitlement(orgId, entitlementId, cancellationToken);
        }

        public Task<LicensedItemResponse> GetLicensedItemForHardwareId(string hardwareId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetLicensedItemForHardwareId(hardwareId, cancellationToken);
        }

        public Task<LicenseEntitlementResponse> GetLicenseForEntitlement(string orgId, string entitlementId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetLicenseForEntitlement(orgId, entitlementId, cancellationToken);
        }

        public Task<LicenseModelResponse> GetLicenseModels(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetLicenseModels(cancellationToken);
        }

        public Task<LicenseProfileAssignment> GetLicenseProfileAssignment(string orgId, string entitlementId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetLicenseProfileAssignment(orgId, entitlementId, cancellationToken);
        }

        public Task<LicenseResponse> GetLicensesForHardwareId(string hardwareId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _entitlementGraphClient.GetLicensesForHardwareId(hardwareId, cancellationToken);
        }

        [Obsolete("Use GetProductPackages")]
        public Task<ProductPackageResult> GetProductPackagesGraph(CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public async Task<ProductPackageIncludesLicensedItems> GetProductPackagesIncludesLicensedItems(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Awaiting here and returning the result gives the same value as returning the task
            // directly. The only difference is that exceptions are rethrown through this method's
            // own async state machine.
            var result = await _entitlementGraphClient.GetProductPackagesIncludesLicensedItems(cancellationToken);
            return result;
        }

        /// <summary>
        /// Identity members from here on forward to the identity client. The exceptions are
        /// AddPermissionToRole, GetOrganizationForUser and the string overload of
        /// ValidateUserEmail, which do some work of their own first.
        /// </summary>
        public Task<Organization> AddNewOrganization(Organization newOrganization, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.AddNewOrganization(newOrganization, cancellationToken);
        }

        public Task<OrganizationGroup> AddNewOrganizationGroup(string organizationId, OrganizationGroup newOrganizationGroup, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.AddNewOrganizationGroup(organizationId, newOrganizationGroup, cancellationToken);
        }

        public Task<OrganizationGroup> AddNewOrganizationRole(string organizationId, OrganizationRole newOrganizationRole, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.AddNewOrganizationRole(organizationId, newOrganizationRole, cancellationToken);
        }

        [Obsolete("Use AddPermissionToRole", true)]
        public Task AddPermissionsToRole(string roleId, IEnumerable<PermissionGrantsForPermission> permissionGrants, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        public Task<User> AddUser(User user, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.AddUser(user, cancellationToken);
        }

        public Task SetUserPassword(string userId, SetUserPasswordPostContent content, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.SetUserPassword(userId, content, cancellationToken);
        }

        public Task<OrganizationGroupInvitation> CreateAndSendOrganizationGroupInvitation(OrganizationGroupInvitation invitation, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.CreateAndSendOrganizationGroupInvitation(invitation, cancellationToken);
        }

        public Task<OrganizationGroupInvitation> CreateOrganizationGroupInvitation(OrganizationGroupInvitation invitation, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.CreateOrganizationGroupInvitation(invitation, cancellationToken);
        }

        public Task DeleteInvitation(string invitationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.DeleteInvitation(invitationId, cancellationToken);
        }

        /// <summary>
        /// limit and offset go straight to the identity client for paging. No bounds are checked
        /// here.
        /// </summary>
        public Task<IEnumerable<Organization>> GetAllOrganizationsAsync(int limit, int offset, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetAllOrganizationsAsync(limit, offset, cancellationToken);
        }

        public Task<IEnumerable<Permission>> GetAllPermissions(CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetAllPermissions(cancellationToken);
        }

        public Task<IEnumerable<User>> GetAllUsersAsync(int limit, int offset, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetAllUsersAsync(limit, offset, cancellationToken);
        }

        public Task<IEnumerable<User>> GetAllUsersForOrganizationAsync(string orgId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetAllUsersForOrganizationAsync(orgId, cancellationToken);
        }

        public Task<Organization> GetOrganization(string organizationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetOrganization(organizationId, cancellationToken);
        }

        public Task<IEnumerable<OrganizationGroupInvitation>> GetOrganizationGroupInvitations(string organizationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetOrganizationGroupInvitations(organizationId, cancellationToken);
        }

        public Task<IEnumerable<OrganizationGroup>> GetOrganizationGroups(string organizationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetOrganizationGroups(organizationId, cancellationToken);
        }

        public Task<IEnumerable<OrganizationRole>> GetOrganizationRoles(string organizationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetOrganizationRoles(organizationId, cancellationToken);
        }

        public Task<IEnumerable<Organization>> GetOrganizationsForUser(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetOrganizationsForUser(userId, cancellationToken);
        }

        public Task<User> GetUser(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetUser(userId, cancellationToken);
        }

        public Task<IEnumerable<User>> GetUsersByEmail(EmailForValidation email, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.GetUsersByEmail(email, cancellationToken);
        }

        public Task<UserInvitation> RevokeInvitation(string invitationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.RevokeInvitation(invitationId, cancellationToken);
        }

        /// <summary>
        /// Returns Refit's IApiResponse rather than a typed body, so the caller can inspect the
        /// status code and content.
        /// </summary>
        public Task<IApiResponse> SendExistingInvitation(string invitationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            return _identityClient.SendExistingInvitation(invitationId, cancellationToken);
        }

        public Task ValidateUserEmail(string userId, EmailForValidation email, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Wraps one permission and one action into the list shape the identity client's
        /// AddPermissionsToRole expects. Granting several actions therefore takes several calls, or
        /// a direct call to that client.
        /// </summary>
        public Task AddPermissionToRole(string roleId, string permissionId, string allowedAction, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A single PermissionGrantsForPermission whose GrantedActions array holds exactly the
            // one allowedAction passed in.
            var permissionGrants = new List<PermissionGrantsForPermission>
            {
                new PermissionGrantsForPermission
                {
                    PermissionId = permissionId,
                    GrantedActions = new[]
                    {
                        allowedAction
                    }
                }
            };
            return _identityClient.AddPermissionsToRole(roleId, permissionGrants, cancellationToken);
        }

        /// <summary>
        /// Refit invokes this for outgoing requests to obtain the authorization header value. It
        /// returns whatever AccessToken holds after the optional refresh, without adding any
        /// prefix.
        /// </summary>
        private async Task<string> AuthorizationHeaderValueGetter(HttpRequestMessage msg, CancellationToken token)
        {
            // Refreshes early when the token expires less than five minutes from now. For example,
            // an expiration at now + 3 minutes gives 3 < 5, so the token is refreshed. An
            // expiration at now + 10 minutes is used as is. Concurrent requests near expiry can
            // each trigger a refresh.
            if (_accessTokenGetter.AccessTokenExpiration < DateTimeOffset.Now.AddMinutes(5))
                await _accessTokenGetter.RefreshAccessTokenAsync(token);
            return _accessTokenGetter.AccessToken;
        }

        public Task<User> DeleteUser(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes the user's organization list from the identity client and keeps only its first
        /// element.
        /// </summary>
        public async Task<Organization> GetOrganizationForUser(string userId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var organizations = await _identityClient.GetOrganizationsForUser(userId, cancellationToken);
            // DefaultIfEmpty yields a single null when the list is empty, so FirstOrDefault
            // returns null for a user with no organizations. Otherwise it returns the first
            // organization in the order the API sent. The result matches FirstOrDefault on its
            // own.
            var organization = organizations.DefaultIfEmpty().FirstOrDefault();
            return organization;
        }

        /// <summary>
        /// Builds the package list from three graph queries that run one after another, not in
        /// parallel. The packages themselves come from GetProductPackagesGraph, the model names
        /// from GetLicenseModels, and the licensed item ids from
        /// GetProductPackagesIncludesLicensedItems. Any failing call aborts the whole method.
        /// </summary>
        public async Task<IEnumerable<ProductPackage>> GetProductPackages(CancellationToken cancellationToken = new CancellationToken())
        {
            // The graph client's own GetProductPackagesGraph is called here, not this class's
            // member of the same name.
            var productPackagesResult = await _entitlementGraphClient.GetProductPackagesGraph(cancellationToken);
            var licenseModelsResult = await _entitlementGraphClient.GetLicenseModels(cancellationToken);
            var licensedItemIncludesProductPackage = await _entitlementGraphClient.GetProductPackagesIncludesLicensedItems(cancellationToken);
            // Each graph item maps to a ProductPackage with its id, title and description.
            // LicenseModelId is the value of the first reference field whose key is
            // "ref_LicenseModel_id". The null-conditional chain leaves it null when the item has
            // no reference fields, no entries, or no such key.
            var productPackages = productPackagesResult.objects.Items.Select(item => new ProductPackage
            {
                Description = item.description,
                Name = item.title,
                Id = item.id,
                LicenseModelId = item.referenceFields?.Entries?.FirstOrDefault(k => k.key.value == "ref_LicenseModel_id")?.value
                    ?.value,
            }).ToList();
            // Completes each package in place with two lookups, each a linear scan. The cost is
            // packages × license models plus packages × licensed items.
            foreach (var package in productPackages)
            {
                package.LicenseModelName = licenseModelsResult.objects.Items
                    .FirstOrDefault(lm => lm.id == package.LicenseModelId)?.name;

                package.LicensedItemsIds = licensedItemIncludesProductPackage.objects.Items
                    .Where(li => li.relationAttributeObject.referenceFields.Entries.Any(f =>
                        f.key.value == "ref_ProductPackage_id" && f.value.value == package.Id))
                    .Select(li => li.id).ToList();
            }

            // The list is already materialized by ToList, so callers can enumerate it more than
            // once without repeating the graph calls.
            return productPackages;
        }

        /// <summary>
        /// Takes the address as a plain string and wraps it in EmailForValidation before
        /// forwarding. It is a distinct overload from the one that takes EmailForValidation
        /// directly.
        /// </summary>
        public Task ValidateUserEmail(string userId, string email, CancellationToken cancellationToken = default(CancellationToken))
        {
            var validationEmail = new EmailForValidation(email);
            return _identityClient.ValidateUserEmail(userId, validationEmail, cancellationToken);
        }
    }
}
