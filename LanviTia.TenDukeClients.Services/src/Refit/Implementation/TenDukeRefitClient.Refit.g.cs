#pragma warning disable
namespace Refit.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using global::Refit;

    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    [global::LanviTia.TenDukeClients.ServicesRefitInternalGenerated.Preserve]
    partial class Generated
    {
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::LanviTia.TenDukeClients.ServicesRefitInternalGenerated.Preserve]
        class LanviTiaTenDukeClientsServicesInterfacesITenDukeEntitlementClient : global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly global::Refit.IRequestBuilder requestBuilder;
            /// <inheritdoc />
            public LanviTiaTenDukeClientsServicesInterfacesITenDukeEntitlementClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                this.Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly System.Type[] ______typeParameters = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.Entitlement), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement> CreateNewEntitlementForOrganization(string organizationId, global::LanviTia.TenDukeClients.Services.Models.Entitlement entitlement, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, entitlement, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateNewEntitlementForOrganization", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters0 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Entitlement>> GetEntitlementsForOrganization(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetEntitlementsForOrganization", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Entitlement>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters1 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>> GetLicensedItemsForEntitlement(string organizationId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensedItemsForEntitlement", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters2 = new System.Type[] { typeof(string), typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.Entitlement), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement> UpdateEntitlementDescription(string organizationId, string entitlementId, global::LanviTia.TenDukeClients.Services.Models.Entitlement entitlement, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, entitlementId, entitlement, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("UpdateEntitlementDescription", ______typeParameters2);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters3 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>> GetLicensesAvailableForUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensesAvailableForUser", ______typeParameters3);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters4 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicenseUsedByUserResponse>> GetLicensesUsedByUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensesUsedByUser", ______typeParameters4);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicenseUsedByUserResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters5 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.TransactionContainer), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.TransactionContainer> ProvisionUserLicense(string userId, global::LanviTia.TenDukeClients.Services.Models.TransactionContainer transaction, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, transaction, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ProvisionUserLicense", ______typeParameters5);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.TransactionContainer>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters6 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.Entitlement), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.CreateNewEntitlementForOrganization(string organizationId, global::LanviTia.TenDukeClients.Services.Models.Entitlement entitlement, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, entitlement, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateNewEntitlementForOrganization", ______typeParameters6);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters7 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Entitlement>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.GetEntitlementsForOrganization(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetEntitlementsForOrganization", ______typeParameters7);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Entitlement>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters8 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.GetLicensedItemsForEntitlement(string organizationId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensedItemsForEntitlement", ______typeParameters8);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters9 = new System.Type[] { typeof(string), typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.Entitlement), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.UpdateEntitlementDescription(string organizationId, string entitlementId, global::LanviTia.TenDukeClients.Services.Models.Entitlement entitlement, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, entitlementId, entitlement, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("UpdateEntitlementDescription", ______typeParameters9);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Entitlement>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters10 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.GetLicensesAvailableForUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensesAvailableForUser", ______typeParameters10);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicensedItemsForEntitlement>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters11 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicenseUsedByUserResponse>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.GetLicensesUsedByUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensesUsedByUser", ______typeParameters11);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.LicenseUsedByUserResponse>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters12 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.TransactionContainer), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.TransactionContainer> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementClient.ProvisionUserLicense(string userId, global::LanviTia.TenDukeClients.Services.Models.TransactionContainer transaction, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, transaction, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ProvisionUserLicense", ______typeParameters12);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.TransactionContainer>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::LanviTia.TenDukeClients.ServicesRefitInternalGenerated.Preserve]
        class LanviTiaTenDukeClientsServicesInterfacesITenDukeEntitlementGraphClient : global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly global::Refit.IRequestBuilder requestBuilder;
            /// <inheritdoc />
            public LanviTiaTenDukeClientsServicesInterfacesITenDukeEntitlementGraphClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                this.Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly System.Type[] ______typeParameters = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.ProductForEntitlement), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult> AddProductToEntitlement(string productName, global::LanviTia.TenDukeClients.Services.Models.ProductForEntitlement product, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { productName, product, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddProductToEntitlement", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters0 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.LicenseValidityChange), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse> ChangeLicenseValidity(string licenseId, global::LanviTia.TenDukeClients.Services.Models.LicenseValidityChange licenseValidityChange, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { licenseId, licenseValidityChange, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ChangeLicenseValidity", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters1 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.LicenseSeatCountChange), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse> ChangeSeatCount(string licenseId, global::LanviTia.TenDukeClients.Services.Models.LicenseSeatCountChange licenseSeatCountChange, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { licenseId, licenseSeatCountChange, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ChangeSeatCount", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters2 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseHardwareAssignment> CheckHardwareLicenseAssignment(string hardwareId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { hardwareId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CheckHardwareLicenseAssignment", ______typeParameters2);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseHardwareAssignment>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters3 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveEntitlementResponse> DeleteEntitlement(string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteEntitlement", ______typeParameters3);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveEntitlementResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters4 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveHardwareAssignmentResponse> DeleteHardwareAssignment(string leaseId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { leaseId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteHardwareAssignment", ______typeParameters4);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveHardwareAssignmentResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters5 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult> DeleteLicenseFromEntitlement(string licenseId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { licenseId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteLicenseFromEntitlement", ______typeParameters5);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters6 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignmentConsumption> GetConsumptionInfoForEntitlement(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetConsumptionInfoForEntitlement", ______typeParameters6);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignmentConsumption>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters7 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.HardwareInfoForEntitlementResponse> GetHardwareInfoForEntitlement(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetHardwareInfoForEntitlement", ______typeParameters7);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.HardwareInfoForEntitlementResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters8 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicensedItemResponse> GetLicensedItemForHardwareId(string hardwareId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { hardwareId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensedItemForHardwareId", ______typeParameters8);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicensedItemResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters9 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseEntitlementResponse> GetLicenseForEntitlement(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicenseForEntitlement", ______typeParameters9);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseEntitlementResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters10 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseModelResponse> GetLicenseModels(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicenseModels", ______typeParameters10);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseModelResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters11 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignment> GetLicenseProfileAssignment(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicenseProfileAssignment", ______typeParameters11);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignment>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters12 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse> GetLicensesForHardwareId(string hardwareId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { hardwareId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensesForHardwareId", ______typeParameters12);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters13 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageResult> GetProductPackagesGraph(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetProductPackagesGraph", ______typeParameters13);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageResult>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters14 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageIncludesLicensedItems> GetProductPackagesIncludesLicensedItems(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetProductPackagesIncludesLicensedItems", ______typeParameters14);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageIncludesLicensedItems>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters15 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.ProductForEntitlement), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.AddProductToEntitlement(string productName, global::LanviTia.TenDukeClients.Services.Models.ProductForEntitlement product, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { productName, product, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddProductToEntitlement", ______typeParameters15);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters16 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.LicenseValidityChange), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.ChangeLicenseValidity(string licenseId, global::LanviTia.TenDukeClients.Services.Models.LicenseValidityChange licenseValidityChange, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { licenseId, licenseValidityChange, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ChangeLicenseValidity", ______typeParameters16);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters17 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.LicenseSeatCountChange), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.ChangeSeatCount(string licenseId, global::LanviTia.TenDukeClients.Services.Models.LicenseSeatCountChange licenseSeatCountChange, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { licenseId, licenseSeatCountChange, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ChangeSeatCount", ______typeParameters17);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters18 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseHardwareAssignment> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.CheckHardwareLicenseAssignment(string hardwareId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { hardwareId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CheckHardwareLicenseAssignment", ______typeParameters18);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseHardwareAssignment>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters19 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveEntitlementResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.DeleteEntitlement(string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteEntitlement", ______typeParameters19);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveEntitlementResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters20 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveHardwareAssignmentResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.DeleteHardwareAssignment(string leaseId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { leaseId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteHardwareAssignment", ______typeParameters20);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.RemoveHardwareAssignmentResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters21 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.DeleteLicenseFromEntitlement(string licenseId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { licenseId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteLicenseFromEntitlement", ______typeParameters21);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.InitializeOrganizationLicensesResult>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters22 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignmentConsumption> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetConsumptionInfoForEntitlement(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetConsumptionInfoForEntitlement", ______typeParameters22);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignmentConsumption>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters23 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.HardwareInfoForEntitlementResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetHardwareInfoForEntitlement(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetHardwareInfoForEntitlement", ______typeParameters23);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.HardwareInfoForEntitlementResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters24 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicensedItemResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetLicensedItemForHardwareId(string hardwareId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { hardwareId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensedItemForHardwareId", ______typeParameters24);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicensedItemResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters25 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseEntitlementResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetLicenseForEntitlement(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicenseForEntitlement", ______typeParameters25);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseEntitlementResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters26 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseModelResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetLicenseModels(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicenseModels", ______typeParameters26);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseModelResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters27 = new System.Type[] { typeof(string), typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignment> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetLicenseProfileAssignment(string orgId, string entitlementId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, entitlementId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicenseProfileAssignment", ______typeParameters27);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseProfileAssignment>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters28 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetLicensesForHardwareId(string hardwareId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { hardwareId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetLicensesForHardwareId", ______typeParameters28);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.LicenseResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters29 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageResult> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetProductPackagesGraph(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetProductPackagesGraph", ______typeParameters29);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageResult>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters30 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageIncludesLicensedItems> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeEntitlementGraphClient.GetProductPackagesIncludesLicensedItems(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetProductPackagesIncludesLicensedItems", ______typeParameters30);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.ProductPackageIncludesLicensedItems>)______func(Client, ______arguments)).ConfigureAwait(false);
            }
        }

        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::LanviTia.TenDukeClients.ServicesRefitInternalGenerated.Preserve]
        class LanviTiaTenDukeClientsServicesInterfacesITenDukeIdentityClient : global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly global::Refit.IRequestBuilder requestBuilder;
            /// <inheritdoc />
            public LanviTiaTenDukeClientsServicesInterfacesITenDukeIdentityClient(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                this.Client = client;
                this.requestBuilder = requestBuilder;
            }

            static readonly System.Type[] ______typeParameters = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.Organization), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization> AddNewOrganization(global::LanviTia.TenDukeClients.Services.Models.Organization newOrganization, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { newOrganization, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddNewOrganization", ______typeParameters);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters0 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup> AddNewOrganizationGroup(string organizationId, global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup newOrganizationGroup, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, newOrganizationGroup, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddNewOrganizationGroup", ______typeParameters0);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters1 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationRole), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup> AddNewOrganizationRole(string organizationId, global::LanviTia.TenDukeClients.Services.Models.OrganizationRole newOrganizationRole, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, newOrganizationRole, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddNewOrganizationRole", ______typeParameters1);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters2 = new System.Type[] { typeof(string), typeof(global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.PermissionGrantsForPermission>), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task AddPermissionsToRole(string roleId, global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.PermissionGrantsForPermission> permissionGrants, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { roleId, permissionGrants, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddPermissionsToRole", ______typeParameters2);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters3 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.User), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User> AddUser(global::LanviTia.TenDukeClients.Services.Models.User user, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { user, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddUser", ______typeParameters3);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters4 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.SetUserPasswordPostContent), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task SetUserPassword(string userId, global::LanviTia.TenDukeClients.Services.Models.SetUserPasswordPostContent content, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, content, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SetUserPassword", ______typeParameters4);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters5 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation> CreateAndSendOrganizationGroupInvitation(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation invitation, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitation, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateAndSendOrganizationGroupInvitation", ______typeParameters5);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters6 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation> CreateOrganizationGroupInvitation(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation invitation, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitation, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateOrganizationGroupInvitation", ______typeParameters6);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters7 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task DeleteInvitation(string invitationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteInvitation", ______typeParameters7);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters8 = new System.Type[] { typeof(int), typeof(int), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>> GetAllOrganizationsAsync(int limit, int offset, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { limit, offset, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllOrganizationsAsync", ______typeParameters8);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters9 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Permission>> GetAllPermissions(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllPermissions", ______typeParameters9);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Permission>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters10 = new System.Type[] { typeof(int), typeof(int), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>> GetAllUsersAsync(int limit, int offset, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { limit, offset, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllUsersAsync", ______typeParameters10);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters11 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>> GetAllUsersForOrganizationAsync(string orgId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllUsersForOrganizationAsync", ______typeParameters11);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters12 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization> GetOrganization(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganization", ______typeParameters12);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters13 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>> GetOrganizationGroupInvitations(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationGroupInvitations", ______typeParameters13);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters14 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>> GetOrganizationGroups(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationGroups", ______typeParameters14);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters15 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationRole>> GetOrganizationRoles(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationRoles", ______typeParameters15);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationRole>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters16 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>> GetOrganizationsForUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationsForUser", ______typeParameters16);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters17 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User> GetUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetUser", ______typeParameters17);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters18 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.EmailForValidation), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>> GetUsersByEmail(global::LanviTia.TenDukeClients.Services.Models.EmailForValidation email, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { email, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetUsersByEmail", ______typeParameters18);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters19 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.UserInvitation> RevokeInvitation(string invitationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("RevokeInvitation", ______typeParameters19);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.UserInvitation>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters20 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task<global::Refit.IApiResponse> SendExistingInvitation(string invitationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SendExistingInvitation", ______typeParameters20);
                return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters21 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.EmailForValidation), typeof(global::System.Threading.CancellationToken) };
            /// <inheritdoc />
            public async global::System.Threading.Tasks.Task ValidateUserEmail(string userId, global::LanviTia.TenDukeClients.Services.Models.EmailForValidation email, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, email, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ValidateUserEmail", ______typeParameters21);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters22 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.Organization), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.AddNewOrganization(global::LanviTia.TenDukeClients.Services.Models.Organization newOrganization, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { newOrganization, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddNewOrganization", ______typeParameters22);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters23 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.AddNewOrganizationGroup(string organizationId, global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup newOrganizationGroup, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, newOrganizationGroup, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddNewOrganizationGroup", ______typeParameters23);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters24 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationRole), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.AddNewOrganizationRole(string organizationId, global::LanviTia.TenDukeClients.Services.Models.OrganizationRole newOrganizationRole, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, newOrganizationRole, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddNewOrganizationRole", ______typeParameters24);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters25 = new System.Type[] { typeof(string), typeof(global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.PermissionGrantsForPermission>), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.AddPermissionsToRole(string roleId, global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.PermissionGrantsForPermission> permissionGrants, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { roleId, permissionGrants, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddPermissionsToRole", ______typeParameters25);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters26 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.User), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.AddUser(global::LanviTia.TenDukeClients.Services.Models.User user, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { user, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("AddUser", ______typeParameters26);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters27 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.SetUserPasswordPostContent), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.SetUserPassword(string userId, global::LanviTia.TenDukeClients.Services.Models.SetUserPasswordPostContent content, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, content, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SetUserPassword", ______typeParameters27);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters28 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.CreateAndSendOrganizationGroupInvitation(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation invitation, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitation, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateAndSendOrganizationGroupInvitation", ______typeParameters28);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters29 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.CreateOrganizationGroupInvitation(global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation invitation, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitation, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("CreateOrganizationGroupInvitation", ______typeParameters29);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters30 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.DeleteInvitation(string invitationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("DeleteInvitation", ______typeParameters30);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters31 = new System.Type[] { typeof(int), typeof(int), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetAllOrganizationsAsync(int limit, int offset, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { limit, offset, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllOrganizationsAsync", ______typeParameters31);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters32 = new System.Type[] { typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Permission>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetAllPermissions(global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllPermissions", ______typeParameters32);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Permission>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters33 = new System.Type[] { typeof(int), typeof(int), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetAllUsersAsync(int limit, int offset, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { limit, offset, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllUsersAsync", ______typeParameters33);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters34 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetAllUsersForOrganizationAsync(string orgId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { orgId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetAllUsersForOrganizationAsync", ______typeParameters34);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters35 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetOrganization(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganization", ______typeParameters35);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.Organization>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters36 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetOrganizationGroupInvitations(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationGroupInvitations", ______typeParameters36);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroupInvitation>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters37 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetOrganizationGroups(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationGroups", ______typeParameters37);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationGroup>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters38 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationRole>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetOrganizationRoles(string organizationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { organizationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationRoles", ______typeParameters38);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.OrganizationRole>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters39 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetOrganizationsForUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetOrganizationsForUser", ______typeParameters39);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.Organization>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters40 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetUser(string userId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetUser", ______typeParameters40);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.User>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters41 = new System.Type[] { typeof(global::LanviTia.TenDukeClients.Services.Models.EmailForValidation), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.GetUsersByEmail(global::LanviTia.TenDukeClients.Services.Models.EmailForValidation email, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { email, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("GetUsersByEmail", ______typeParameters41);
                return await ((global::System.Threading.Tasks.Task<global::System.Collections.Generic.IEnumerable<global::LanviTia.TenDukeClients.Services.Models.User>>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters42 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.UserInvitation> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.RevokeInvitation(string invitationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("RevokeInvitation", ______typeParameters42);
                return await ((global::System.Threading.Tasks.Task<global::LanviTia.TenDukeClients.Services.Models.UserInvitation>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters43 = new System.Type[] { typeof(string), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task<global::Refit.IApiResponse> global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.SendExistingInvitation(string invitationId, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { invitationId, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("SendExistingInvitation", ______typeParameters43);
                return await ((global::System.Threading.Tasks.Task<global::Refit.IApiResponse>)______func(Client, ______arguments)).ConfigureAwait(false);
            }

            static readonly System.Type[] ______typeParameters44 = new System.Type[] { typeof(string), typeof(global::LanviTia.TenDukeClients.Services.Models.EmailForValidation), typeof(global::System.Threading.CancellationToken) };
            async global::System.Threading.Tasks.Task global::LanviTia.TenDukeClients.Services.Interfaces.ITenDukeIdentityClient.ValidateUserEmail(string userId, global::LanviTia.TenDukeClients.Services.Models.EmailForValidation email, global::System.Threading.CancellationToken cancellationToken)
            {
                var ______arguments = new object[] { userId, email, cancellationToken };
                var ______func = requestBuilder.BuildRestResultFuncForMethod("ValidateUserEmail", ______typeParameters44);
                await ((global::System.Threading.Tasks.Task)______func(Client, ______arguments)).ConfigureAwait(false);
            }
        }
    }
}
#pragma warning restore
