/*
 * Wraps a cloud service's HTTP API: nested classes give the JSON shapes of requests and replies,
 * and static methods send them. A typical call fills a request, stamps it with the app key and
 * GetTimestampInt, and signs it with GetLoginSign. It then serializes the request with Newtonsoft
 * and posts it through CommonHttpHlper for the given AccountInfo. The reply code is checked, and
 * the untyped data is serialized again and parsed into the wanted type. Several methods merge
 * results into shared state in CsConst or into the objects passed in. Some need an earlier call's
 * result, such as a template config id or a parent uuid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.ObjectModel;
using System.Linq;
using Newtonsoft.Json;
using System.IO.Ports;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml;
using System.Data;
using CommonUserControl;
using static DeviceCommon.UploadProjectInfoToClound;

namespace DeviceCommon
{
    /// <summary>
    /// No instance state is kept. Every member is static, a constant path or a nested type, so each
    /// call receives the AccountInfo it runs under and writes its results into CsConst or into the
    /// objects it was given.
    /// </summary>
    public class UploadProjectInfoToClound
    {
        /// <summary>
        /// Relative endpoint paths. Each one is passed as the first argument of a CommonHttpHlper
        /// call below, so changing a path here changes every call that uses that constant.
        /// </summary>
        public static readonly string strLogic = "/smart-footstone/user/oauth/login";
        public static readonly string strBindGateWay = "/home-wisdom/program/gateway/bindGateway";
        public static readonly string strAddDoorGateWayToHome = "/home-wisdom/program/device/addVIDevice";
        public static readonly string strDeleteDoorGatewayInHome = "/home-wisdom/program/device/removeVIDevice";
        public static readonly string strUnBindGateWay = "/home-wisdom/program/gateway/untieGateway";
        public static readonly string strGetRoomList = "/home-wisdom/program/room/list";
        public static readonly string strAddRoomList = "/home-wisdom/program/room/add";
        public static readonly string strDeletRoomList = "/home-wisdom/program/room/delete";
        public static readonly string strModifyRoomList = "/home-wisdom/program/room/update";
        public static readonly string strAddProject = "/home-wisdom/program/home/add";     
        public static readonly string strDeleteProject = "/home-wisdom/program/home/delete";
        public static readonly string strDeleteHouse = "/basis-footstone/mgmt/community/houseExtend/batchDelete";
        public static readonly string strGetProject = "/home-wisdom/program/home/list";
        public static readonly string strGetDeliveProject = "/home-wisdom/program/home/getOwnerHomes";
        public static readonly string strUpdateProject = "/home-wisdom/program/home/update";
        public static readonly string strAddDevice = "/home-wisdom/program/device/oid/add";
        public static readonly string strGetDeviceList = "/home-wisdom/program/device/oid/list";
        public static readonly string strGetGatewWayList = "/home-wisdom/program/gateway/getGatewayList";
        public static readonly string strAddFunctionList = "/home-wisdom/program/device/add";
        public static readonly string strGetFunctionList = "/home-wisdom/program/device/list";
        public static readonly string strDeleteFunctionList = "/home-wisdom/program/device/delete";
        public static readonly string strGetSceneList = "/home-wisdom/app/scene/list";
        public static readonly string strGetSceneInfo = "/home-wisdom/app/scene/info";
        public static readonly string strUploadScene = "/home-wisdom/program/scene/sync";
        public static readonly string strGetLogicList = "/home-wisdom/app/logic/list";
        public static readonly string strGetLogicInfo = "/home-wisdom/app/logic/info";
        public static readonly string strUploadLogic = "/home-wisdom/program/logic/sync";
        public static readonly string strGetCompanyDebugUserList = "/basis-footstone/mgmt/user/manage/getUserByCompanyIdAndUserName";
        /// <summary>
        /// Holds the same path as strGetGatewayMqttInfo below. GetMQTTConnectInfo posts to that
        /// second constant.
        /// </summary>
        public static readonly string MQTT_ACCOUNT = "/home-wisdom/program/center/getMqttRemoteInfo";
        public static readonly string strGetCompnyProjectList = "/smart-footstone/mgmt/community/project/getAllInfoList";
        public static readonly string strGetCompanyAllProjectList = "/smart-footstone/mgmt/community/project/getInfoList";
        public static readonly string strGetFirewareList = "/smart-footstone/firmware/getFirmwareFileByProcotype";
        public static readonly string strGetDriverBrand = "/smart-footstone/firmware/programCategory/list";
        public static readonly string strGetDriverList = "/smart-footstone/driver/getDriverFileByBrand";
        public static readonly string strUploadFile = "/basis-cosmos/file/upload";
        public static readonly string strGetTemplate = "/smart-footstone/mgmt/template/manage/template/findTemplateList";
        public static readonly string strAddNewTemplate = "/smart-footstone/mgmt/template/manage/template/createTemplate";
        public static readonly string strDeleteTemplate = "/smart-footstone/mgmt/template/manage/template/deleteById";
        public static readonly string strModifyTemplateUrl = "/smart-footstone/mgmt/template/manage/templateConfig/udpateTemplateConfig";
        public static readonly string strDeleteTemplateUrl = "/smart-footstone/mgmt/template/manage/templateConfig/delete";
        public static readonly string strAddTemplateUrl = "/smart-footstone/mgmt/template/manage/templateConfig/saveTemplateConfig";
        public static readonly string strGetTemplateUrl = "/smart-footstone/mgmt/template/manage/templateConfig/findByTmpId";
        public static readonly string strGetAccountCloundDebugProject = "/smart-footstone/mgmt/community/houseExtend/getHousePage";
        public static readonly string strUpdateCompanyProject = "/smart-footstone/mgmt/community/project/edit";
        public static readonly string strUpdateCompanyProjectInfo = "/smart-footstone/mgmt/community/project/update";
        public static readonly string strGetSecondaryCommissioningCompanyProjectList = "/smart-footstone/mgmt/community/project/getDebugInfoList";
        public static readonly string strAllocationCompanyProjectUserId = "/smart-footstone/mgmt/community/project/arrangeDebugUser";
        public static readonly string strUpdateHouseProject = "/smart-footstone/program/updateHouse";
        public static readonly string strAddNewCompanyProject = "/smart-footstone/mgmt/community/project/create";
        public static readonly string strAddNewHouse = "/basis-footstone/mgmt/community/houseExtend/createOneHouse";
        public static readonly string strAllocationUser = "/basis-footstone/mgmt/community/houseDebug/add";
        public static readonly string strDeleteDebugUser = "/smart-footstone/mgmt/community/houseExtend/del";
        public static readonly string strGetKeyByMacFromCloud = "/home-wisdom/program/device/secret/applyDeviceSecret";
        public static readonly string strCheckDeviceSecurityKey = "/home-wisdom/program/device/secret/getDeviceSecret";
        public static readonly string strGetGatewayMqttInfo = "/home-wisdom/program/center/getMqttRemoteInfo";
        public static readonly string strGetDriverCodeType = "/smart-footstone/driver/driverType/list";
        public static readonly string strDriverCodeListFormType = "/smart-footstone/driver/driverList";
        public static readonly string strGetDriverNewVersion = "/smart-footstone/driver/versionList";
        public static readonly string strGetSoftwareList = "/basis-footstone/mgmt/app/list";
        public static readonly string strGetSoftwareVersionList = "/basis-footstone/mgmt/app/version/list";
        public static readonly string strAddSoftWareVersion = "/basis-footstone/mgmt/app/version/add";
        public static readonly string strGetCloumnDriverLicense = "/smart-footstone/mgmt/driver/license/getLicensesByHomeId";
        public static readonly string strDownGatewayDriverOTA = "/home-wisdom/program/device/ota/gatewayDriverUpgrade";
        public static readonly string strLicenseReponeToClound = "/smart-footstone/mgmt/driver/license/check";
        public static readonly string strCreateProjectCommission = "/smart-footstone/mgmt/commission/project/create";
        public static readonly string strListProjectCommission = "/smart-footstone/mgmt/commission/project/list";
        public static readonly string strDeleteProjectCommission = "/smart-footstone/mgmt/commission/project/delete";
        public static readonly string strUpdateProjectCommission = "/smart-footstone/mgmt/commission/project/update";
        public static readonly string strGetBindedMacHomeInfo = "/home-wisdom/program/gateway/getGatewayByMac";
        public static readonly string strGetFirmwareList = "/smart-footstone/firmware/list";
        public static readonly string strGetSpecialFirmwareHighVersionList = "/smart-footstone/firmware/firmwareVersion/getSpecialFirmwareHighVersionList";
        public static readonly string strGetProductCategoryList = "/smart-footstone/mgmt/product/category/list";
        /// <summary>
        /// The paths whose names end in AlteVoEvvaRix are posted with a string dictionary through
        /// CommonHttpHlper.AlteVoPostFunction. The other paths go out as signed JSON through
        /// GetObjectbyPostURLToCloundNew.
        /// </summary>
        public static readonly string strAuthOauthTokenAlteVoEvvaRix = "/auth/oauth/token";
        public static readonly string strAuthAccountVerifyCodeAlteVoEvvaRix = "/auth/account/verify_code";
        public static readonly string strLocationCitiesFindSomeAlteVoEvvaRix = "/open/locations/cities/findSome";
        public static readonly string strLocationProjectsFindSomeAlteVoEvvaRix = "/open/locations/projects/findSome";
        public static readonly string strLocationLandParcelsFindSomeAlteVoEvvaRix = "/open/locations/land_parcels/findSome";
        public static readonly string strLocationBuildingsFindSomeAlteVoEvvaRix = "/open/locations/buildings/findSome";
        public static readonly string strLocationUnitFindSomeAlteVoEvvaRix = "/open/locations/unit/findSome";
        public static readonly string strLocationFloorsFindSomeAlteVoEvvaRix = "/open/locations/floors/findSome";
        public static readonly string strLocationRoomsFindSomeAlteVoEvvaRix = "/open/locations/rooms/findSome";

        /// <summary>
        /// Request of GetMQTTConnectInfo. Both members are fixed there, so only the signing fields
        /// differ between calls.
        /// </summary>
        public class GetMQTTConnectStruct : SignAutograph
        {
            public string homeType { set; get; }
            public string attachClientId { set; get; }
        }

        /// <summary>
        /// Reply of the MQTT lookup. It derives from SignAutograph, so any appKey, sign or
        /// timestamp in the reply is parsed too, but only url, clientId, userName and passWord are
        /// copied out.
        /// </summary>
        public class GetMQTTConnectResponeStruct : SignAutograph
        {
            public string url { set; get; }
            public string clientId { set; get; }
            public string userName { set; get; }
            public string passWord { set; get; }
        }

        /// <summary>
        /// Sent by AllocationCompanyProjectUserIdFunction, which fills debugUserId with the
        /// signed-in account's userId and communityCode with the project's code.
        /// </summary>
        public class AllocationCompanyProjectUserId : SignAutograph
        {
            public string communityCode { set; get; }
            public long debugUserId { set; get; }
        }

        /// <summary>
        /// Sent by DeleteDebugUser. communityCode comes from the house entry's
        /// ProjectcommunityCode, not from a CompanyProject object.
        /// </summary>
        [Serializable]
        public class DeleteDebugUserId : SignAutograph
        {
            public long houseId { set; get; }
            public string communityCode { set; get; }
        }

        /// <summary>
        /// Sent by AllocationUserFuncion to put the given user on one house, identified by its
        /// cloud houseId.
        /// </summary>
        [Serializable]
        public class AllocationUserId : SignAutograph
        {
            public long houseId { set; get; }
            public long userId { set; get; }
        }

        /// <summary>
        /// Sent by UpdateCompanyProjectDebugStatusFucntion. finalDebugTime is also written back
        /// onto the local project, but only once the cloud answers with code 0.
        /// </summary>
        public class UpdateCompanyProject : SignAutograph
        {
            public long communityId { get; set; }
            public long finalDebugTime { get; set; }
            public string configUrl { get; set; }
        }

        /// <summary>
        /// Sent by AddNewHouseFunction. houseName carries the local ProjectName, and the building,
        /// unit, floor and house numbers come straight from the local house entry.
        /// </summary>
        public class AddNewHouseStruct : SignAutograph
        {
            public string buildNo { set; get; }
            public string communityCode { set; get; }
            public string floorNo { set; get; }
            public string unitNo { set; get; }
            public string houseName { set; get; }
            public string houseNo { set; get; }
        }

        /// <summary>
        /// Sent by SetCompanyProjectInfo to the project update path. location is attached only
        /// after the sign has been computed.
        /// </summary>
        public class UpdateCompanyProjectHouseId : SignAutograph
        {
            public string address { get; set; }
            public long communityId { get; set; }
            public string communityName { get; set; }
            public string protocolType { get; set; }
            public CompanyProjectLocationForUpload location { get; set; }
        }

        /// <summary>
        /// Shared by both device-secret calls. The lookup leaves supplier and spk null, so they
        /// serialize as JSON nulls. The apply call sets both.
        /// </summary>
        public class ApplyDeviceSecretStruct : SignAutograph
        {
            public string supplier { set; get; }
            public string mac { set; get; }
            public string spk { set; get; }
        }

        /// <summary>
        /// Only deviceSecret is read from this reply. The other members are parsed but not used by
        /// the two secret calls.
        /// </summary>
        public class ApplyDeviceSecretStructRespone
        {
            public string supplier { set; get; }
            public string mac { set; get; }
            public string spk { set; get; }
            public string deviceSecret { set; get; }
        }

        /// <summary>
        /// Sent by AddNewCompanyProject. communityCode is generated there from the project type and
        /// a 13-digit value. The debug start and end dates are copied unchanged as longs.
        /// </summary>
        public class AddNewCompanyProjectStruct : SignAutograph
        {
            public string communityCode { set; get; }
            public string projectType { set; get; }
            public string protocolType { set; get; }
            public CompanyProjectLocationForUpload location { set; get; }
            public long companyId { set; get; }
            public string communityName { set; get; }
            public string address { set; get; }
            public long debugEndDate { set; get; }
            public long debugStartDate { set; get; }
        }
        /// <summary>
        /// Flat copy of the six location fields. AddNewCompanyProject and SetCompanyProjectInfo
        /// each build a new one, member by member, from the project's own location.
        /// </summary>
        [Serializable]
        public class CompanyProjectLocationForUpload
        {
            public string nationCode { set; get; }
            public string provinceCode { set; get; }
            public string cityCode { set; get; }
            public string nationName { set; get; }
            public string provinceName { set; get; }
            public string cityName { set; get; }
        }

        /// <summary>
        /// Sent by UpdateProjectConfigUrlFucntion. It and UpdateProjectDebugStatus below both go to
        /// strUpdateHouseProject, each with houseId plus its own members.
        /// </summary>
        public class UpdateProjectconfigUrl : SignAutograph
        {
            public long houseId { set; get; }
            public string configUrl { set; get; }
        }
        /// <summary>
        /// Sent by UpdateProjectDebugStatusFucntion. debugStatus and debugTime are copied onto the
        /// local house only after a zero code.
        /// </summary>
        public class UpdateProjectDebugStatus : SignAutograph
        {
            public long houseId { set; get; }
            public int debugStatus { set; get; }
            public long debugTime { set; get; }
        }
        /// <summary>
        /// Links a template to a house by their ids. It carries only the two ids and the signing
        /// fields.
        /// </summary>
        public class BindTemplateToProject : SignAutograph
        {
            public long houseId { set; get; }
            public long templateId { set; get; }
        }
        /// <summary>
        /// One config of a template. GetTemplateUrlFunction stores id as templateConfigId and
        /// treats imageContent as the config URL, which it copies into configUrl.
        /// </summary>
        [Serializable]
        public class GetTemplateUrlRespone
        {
            public long id { set; get; }
            public long templateId { set; get; }
            public long tenantId { set; get; }
            public string configName { set; get; }
            public string imageContent { set; get; }
            public int deleted { set; get; }
        }
        /// <summary>
        /// Request for the configs of one template, sent by GetTemplateUrlFunction with the
        /// project's templateId.
        /// </summary>
        [Serializable]
        public class TemplateID : SignAutograph
        {
            public long templateId { set; get; }
        }
        /// <summary>
        /// Sent by AddTemplateUrlFunction. configName takes the project's communityName and
        /// imageContent its configUrl, the reverse of what GetTemplateUrlFunction reads back.
        /// </summary>
        [Serializable]
        public class AddTemplateUrl : SignAutograph
        {
            public long templateId { set; get; }
            public string configName { set; get; }
            public string imageContent { set; get; }
        }
        /// <summary>
        /// Sent by DeleteTemplateUrlFunction. Its templateConfigId is the value
        /// GetTemplateUrlFunction stored, since that is the only place in this class that sets it.
        /// </summary>
        [Serializable]
        public class DelteTemplateUrl : SignAutograph
        {
            public long templateConfigId { set; get; }
        }
        /// <summary>
        /// Sent by ModifyTemplateUrlFunction with the same stored templateConfigId and the same
        /// name and URL mapping as AddTemplateUrl.
        /// </summary>
        [Serializable]
        public class ModifyTemplateUrl : SignAutograph
        {
            public long templateConfigId { set; get; }
            public string configName { set; get; }
            public string imageContent { set; get; }
        }
        /// <summary>
        /// Sent by DeleTemplate. It names a whole template by templateId, not one of its configs.
        /// </summary>
        [Serializable]
        public class DeleteTemplate : SignAutograph
        {
            public long templateId { set; get; }
        }
        /// <summary>
        /// Sent by AddAccountNewTemplate, which sets sourcePlatform "buspro" and templateVisiable
        /// "PrivateTemplate" and picks a name not yet used by this user's personal templates.
        /// </summary>
        [Serializable]
        public class AddNewTemplate : SignAutograph
        {
            public string sourcePlatform { set; get; }
            public string templateName { set; get; }
            public string templateVisiable { set; get; }
        }
        /// <summary>
        /// Reply of the multipart upload. CommonHttpHlper.PostForm returns it directly, not through
        /// the code and data wrapper the other calls use. A zero code with non-null data is treated
        /// as a stored file.
        /// </summary>
        [Serializable]
        public class UploadFileRespone
        {
            public int code { set; get; }
            public UploadFileResponeData data { set; get; }
            public long timestamp { set; get; }
            public long fileId { set; get; }
        }

        /// <summary>
        /// Details of the stored file. AddSoftWareVersionFunction takes url as the package URL of
        /// the new version.
        /// </summary>
        public class UploadFileResponeData
        {
            public string submittedFileName { set; get; }
            public string filename { set; get; }
            public string path { set; get; }
            public string relativePath { set; get; }
            public string url { set; get; }
            public long size { set; get; }
        }

        /// <summary>
        /// Sent by UnBindGateWay. BindGatewayToProject fills it from each gateway that the home
        /// already lists.
        /// </summary>
        [Serializable]
        public class UnBindGateWayToHome : SignAutograph
        {
            public string mac { set; get; }
            public long homeId { set; get; }
            public long gatewayId { set; get; }
        }
        /// <summary>
        /// Request of GetBindedGatewayInfoFunction. It holds only the MAC, exactly as the caller
        /// gave it.
        /// </summary>
        [Serializable]
        public class GetBindedGatewayInfo : SignAutograph
        {
            public string mac { set; get; }
        }
        /// <summary>
        /// Where a MAC is bound: the project name, the home, the gateway id and the owning
        /// account's contact fields.
        /// </summary>
        [Serializable]
        public class GetBindedGatewayInfoRespone
        {
            public string projectName { set; get; }
            public long homeId { set; get; }
            public long gatewayId { set; get; }
            public string userPhone { set; get; }
            public string userEmail { set; get; }
        }
        /// <summary>
        /// Sent by DeleteProject and, with the same homeId-only body, by DeleteMKSDJXMInHome to the
        /// remove-device path.
        /// </summary>
        [Serializable]
        public class DeleteHome : SignAutograph
        {
            public long homeId { set; get; }
        }
        /// <summary>
        /// DeleteHouse fills houseIds after signing and always puts exactly one id in it.
        /// </summary>
        [Serializable]
        public class DeleteHouseStruct : SignAutograph
        {
            public List<long> houseIds { set; get; }
        }
        /// <summary>
        /// EditProjectName assigns homeName after the sign has been taken.
        /// </summary>
        [Serializable]
        public class EditHome : SignAutograph
        {
            public long homeId { set; get; }
            public string homeName { set; get; }
        }
        /// <summary>
        /// Uses public fields rather than properties. Newtonsoft serializes public fields as well,
        /// so the JSON has the same shape as the property-based requests.
        /// </summary>
        [Serializable]
        public class AddNewHome : SignAutograph
        {
            public long homeId;
            public string homeName;
            public string homeType;
        }

        /// <summary>
        /// Base for signed requests. appKey, timestamp and sign are filled just before each call.
        /// </summary>
        public class SignAutograph
        {
            /// <summary>
            /// Several reply types also derive from this class. When a reply lacks these members,
            /// they keep their defaults: null strings and a zero timestamp.
            /// </summary>
            public string appKey { set; get; }
            public string sign { set; get; }
            public long timestamp { set; get; }
        }

        /// <summary>
        /// Sent by BindGatewayToProject, which sets the type, MAC, names, homeId and encryptionType
        /// 1. deviceId and subnetId stay 0, isVirtual stays false, and sn and gwFirmwareVersion
        /// stay null.
        /// </summary>
        [Serializable]
        public class BindGateway : SignAutograph
        {
            public int deviceId { set; get; }
            public string gatewayName { set; get; }
            public string gatewayType { set; get; }
            public string groupName { set; get; }
            public string gwFirmwareVersion { set; get; }
            public long homeId { set; get; }
            public string mac { set; get; }
            public string projectName { set; get; }
            public int subnetId { set; get; }
            public string userName { set; get; }
            public bool isVirtual { set; get; }
            public string sn { set; get; }
            public int encryptionType { set; get; }
        }
        /// <summary>
        /// Sent by BindMKSDJXMToHome with the upper-cased device MAC, the device name or a
        /// localized default, and spk "door.gate".
        /// </summary>
        [Serializable]
        public class BindDoorGateWayToHome : SignAutograph
        {
            public long homeId { set; get; }
            public string mac { set; get; }
            public string deviceName { set; get; }
            public string spk { set; get; }
        }
        /// <summary>
        /// A home as the cloud returns it. addNewProject and addNewProjectWithHouseId take id as
        /// the new homeId, while addNewProjectWithHouseId matches existing homes by the homeId
        /// member.
        /// </summary>
        [Serializable]
        public class AddProjectRespone
        {
            public string deliverStatus { set; get; }
            public string emqUrl { set; get; }
            public string homeIdStr { set; get; }
            public string homeName { set; get; }
            public long homeRegionId { set; get; }
            public long id { set; get; }
            public long homeId { set; get; }
            public bool isBindGateway { set; get; }
            public double latitude { set; get; }
            public double longitude { set; get; }
            public string regionUrl { set; get; }
            public long structId { set; get; }
            public long userId { set; get; }
            public long userRegionId { set; get; }
            public string deliverUrl { set; get; }
            public long modifyTime { set; get; }
            public long homeregionId { set; get; }
            public long accountId { set; get; }
            public long accountRegionId { set; get; }
            public string name { set; get; }
            public string homeType { set; get; }
            public long createUtcTime { set; get; }
            public bool isOtherShare { set; get; }
            public bool isRemoteControl { set; get; }
            public string localSecret { set; get; }
            public string homeRegionName { set; get; }
        }
        /// <summary>
        /// Room query with sort and order but no signing fields. GetRoomListFromClound sends
        /// GetRoomListFromClounStrcut instead.
        /// </summary>
        [Serializable]
        public class GetRoomList
        {
            public long homeId { set; get; }
            public string roomType { set; get; }
            public long pageSize { set; get; }
            public long pageNo { set; get; }
            public string sort { set; get; }
            public string order { set; get; }
        }
        /// <summary>
        /// list starts empty, so a reply without a list member parses to an empty list. An explicit
        /// JSON null sets it to null.
        /// </summary>
        [Serializable]
        public class GetRoomListRespone
        {
            public List<AddRoomItemStruct> list = new List<AddRoomItemStruct>();
        }
        /// <summary>
        /// Room upload request that carries the rooms of one home in a pre-built list.
        /// </summary>
        [Serializable]
        public class AddRoomStruct : SignAutograph
        {
            public long homeId { set; get; }
            public List<AddRoomItemStruct> rooms = new List<AddRoomItemStruct>();
        }
        /// <summary>
        /// One room or floor. GetRoomListFromClound returns both kinds in one list, and roomType
        /// tells them apart.
        /// </summary>
        [Serializable]
        public class AddRoomItemStruct
        {
            public string roomName { set; get; }
            public string roomImage { set; get; }
            public string uid { set; get; }
            public string roomType { set; get; }
            public string parentId { set; get; }
        }
        /// <summary>
        /// Gateway list query with only homeId and no signing fields. GetGateWayList and
        /// GetGateWayListObjectReture send it unsigned.
        /// </summary>
        [Serializable]
        public class GetGatewayList
        {
            public long homeId { set; get; }
        }
        /// <summary>
        /// One gateway as listed for a home. BindGatewayToProject also parses the bind reply into
        /// this type, but reads only its gatewayId.
        /// </summary>
        [Serializable]
        public class GetGatewayListRespone
        {
            public string aesKey { set; get; }
            public string url { set; get; }
            public string createPeople { set; get; }
            public string createTime { set; get; }
            public int deviceId { set; get; }
            public string encryptionType { set; get; }
            public string gatewayName { set; get; }
            public string gatewayType { set; get; }
            public string groupName { set; get; }
            public string gwFirmwareVersion { set; get; }
            public long homeId { set; get; }
            public string homeName { set; get; }
            public long gatewayId { set; get; }
            public string mac { set; get; }
            public string modifyPeople { set; get; }
            public long modifyTime { set; get; }
            public string primaryKey { set; get; }
            public string projectName { set; get; }
            public long region { set; get; }
            public int subnetId { set; get; }
            public string userName { set; get; }
            public string passWord { set; get; }
            public string gatewayStatus { set; get; }
            public string clientId { set; get; }
        }
        /// <summary>
        /// Device upload request without signing fields. devices starts as an empty list.
        /// </summary>
        [Serializable]
        public class AddDeviceStruct
        {
            public long homeId { set; get; }
            public List<AddDeviceItemStruct> devices = new List<AddDeviceItemStruct>();
        }
        /// <summary>
        /// Function upload request for one gateway of a home. devices starts as an empty list.
        /// </summary>
        [Serializable]
        public class AddFunctionStruct : SignAutograph
        {
            public long homeId { set; get; }
            public long gatewayId { set; get; }
            public List<sidObject> devices = new List<sidObject>();
        }
        /// <summary>
        /// One device with its functions. attributes is a field without an initializer, so it is
        /// null until it is set or parsed.
        /// </summary>
        [Serializable]
        public class sidObject
        {
            public string sid { get; set; }
            public string oid { get; set; }
            public string name { get; set; }
            public string spk { get; set; }
            public string omodel { get; set; }
            public string online { get; set; }
            public List<string> uids { get; set; }
            public string extend { get; set; }
            public List<Function> attributes;
        }
        /// <summary>
        /// Scene upload request. It declares appKey, timestamp and sign itself instead of deriving
        /// from SignAutograph, which gives the same JSON members.
        /// </summary>
        [Serializable]
        public class AddSceneStruct
        {
            public long homeId { set; get; }
            public string appKey { set; get; }
            public long timestamp { set; get; }
            public string sign { set; get; }
            public List<sceneObj> scenes = new List<sceneObj>();
        }
        /// <summary>
        /// Base of sceneObj. Its own properties do not raise PropertyChanged. The protected helpers
        /// are for derived types, and the second overload reports the given object as sender
        /// instead of this.
        /// </summary>
        [Serializable]
        public class TopicObj : INotifyPropertyChanged
        {
            public string id { get; set; }
            public string time_stamp { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            protected virtual void NotifyPropertyChanged(object property, string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(property, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// A scene. Through TopicObj it also carries id and time_stamp, which serialize together
        /// with the scene's own members.
        /// </summary>
        [Serializable]
        public class sceneObj : TopicObj
        {
            public string sid { set; get; }
            public List<string> uids { set; get; }
            public string group { set; get; }
            public string delay { set; get; }
            public string name { set; get; }
            public List<FuncObj> functions { set; get; }
            public long gatewayId { set; get; }
        }
        /// <summary>
        /// One target of a scene, with its delay and the key/value states to apply.
        /// </summary>
        [Serializable]
        public class FuncObj
        {
            public string sid { set; get; }
            public string delay { set; get; }
            public List<statusObj> status { set; get; }
        }
        /// <summary>
        /// One key/value state. Both members are strings whatever the underlying data type is.
        /// </summary>
        [Serializable]
        public class statusObj
        {
            public string key { set; get; }
            public string value { set; get; }
        }
        /// <summary>
        /// Logic upload request for one gateway. logics starts as an empty list.
        /// </summary>
        [Serializable]
        public class AddLogicStruct : SignAutograph
        {
            public long homeId { set; get; }
            public long gatewayId { set; get; }
            public List<LogicObject> logics = new List<LogicObject>();
        }
        /// <summary>
        /// One logic rule as the cloud stores it. Every scalar member is a string except gatewayId,
        /// and input, output and cycle are null until set or parsed.
        /// </summary>
        [Serializable]
        public class LogicObject
        {
            public string enable { set; get; }
            public string sid { set; get; }
            public string name { set; get; }
            public CycleObj cycle { set; get; }
            public string value { set; get; }
            public string relation { set; get; }
            public string output_delay { set; get; }
            public List<LogicInput> input { set; get; }
            public long gatewayId { set; get; }
            public List<LogicOutput> output { set; get; }
        }
        /// <summary>
        /// condition is a field without an initializer, so it stays null until it is parsed or set.
        /// </summary>
        [Serializable]
        public class LogicInput
        {
            public string sid { set; get; }
            public string condition_type { set; get; }
            public List<InputFunction> condition;
        }
        /// <summary>
        /// status is a field without an initializer, so it stays null until it is parsed or set.
        /// </summary>
        [Serializable]
        public class LogicOutput
        {
            public string sid { set; get; }
            public string target_type { set; get; }
            public List<InputFunction> status;
        }
        /// <summary>
        /// One compared value. value and data_type are strings, so numbers travel as text.
        /// </summary>
        [Serializable]
        public class InputFunction
        {
            public string key { set; get; }
            public string comparator { set; get; }
            public string value { set; get; }
            public string data_type { set; get; }
        }
        /// <summary>
        /// Schedule given by a type and a list of string values. It is null on a rule that has
        /// none.
        /// </summary>
        [Serializable]
        public class CycleObj
        {
            public string type { set; get; }
            public List<string> value { set; get; }
        }
        /// <summary>
        /// Function list reply. list starts empty, so a failed or empty call still yields an empty
        /// list.
        /// </summary>
        [Serializable]
        public class GetFunctionListRespone
        {
            public List<GetFunctionListResponeItem> list = new List<GetFunctionListResponeItem>();
        }
        /// <summary>
        /// One device with its functions, as the function list returns it. attributes starts as an
        /// empty list.
        /// </summary>
        [Serializable]
        public class GetFunctionListResponeItem
        {
            public string src { set; get; }
            public long deviceId { set; get; }
            public long homeId { set; get; }
            public long gatewayId { set; get; }
            public string name { set; get; }
            public string sid { set; get; }
            public string spk { set; get; }
            public string oid { set; get; }
            public string omodel { set; get; }
            public string online { set; get; }
            public List<string> uids { set; get; }
            public string extend { set; get; }
            public List<Function> attributes = new List<Function>();
        }
        /// <summary>
        /// A device function. It raises PropertyChanged with the name "Function" whenever a scalar
        /// member is set, and when value or enumerations gets an addition, removal or reset.
        /// </summary>
        [Serializable]
        public class Function : INotifyPropertyChanged
        {
            string _key = null;
            /// <summary>
            /// value and enumerations are public fields. The constructor hooks only the instances
            /// created here, so a newly assigned collection raises no change notification. Change
            /// the contents instead of replacing the collection.
            /// </summary>
            public ObservableCollection<string> value = new ObservableCollection<string>();
            int _max;
            int _min;
            string _data_type = "";
            int _maxValue;
            int _minValue;
            public ObservableCollection<enumerationsItem> enumerations = new ObservableCollection<enumerationsItem>();
            string _accessMode = "";

            /// <summary>
            /// Changes to either collection raise PropertyChanged like the scalar setters do.
            /// </summary>
            public Function()
            {
                value.CollectionChanged += Value_CollectionChanged;
                enumerations.CollectionChanged += Value_CollectionChanged;
            }

            private void Value_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                // Only Add, Remove and Reset notify. Move and Replace do not.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add ||
                    e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove ||
                    e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                {
                    // Every change reports the name "Function" rather than the member name, so
                    // listeners treat any change as one whole-object change.
                    this.NotifyPropertyChanged("Function");
                }

            }

            /// <summary>
            /// Every setter below raises the event even when the new value equals the old one.
            /// </summary>
            public string key
            {
                get
                {
                    return _key;
                }
                set
                {
                    _key = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public int max
            {
                get
                {
                    return _max;
                }
                set
                {
                    _max = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public int min
            {
                get
                {
                    return _min;
                }
                set
                {
                    _min = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public int maxValue
            {
                get
                {
                    return _maxValue;
                }
                set
                {
                    _maxValue = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public int minValue
            {
                get
                {
                    return _minValue;
                }
                set
                {
                    _minValue = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public string data_type
            {
                get
                {
                    return _data_type;
                }
                set
                {
                    _data_type = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public string accessMode
            {
                get
                {
                    return _accessMode;
                }
                set
                {
                    _accessMode = value;
                    this.NotifyPropertyChanged("Function");
                }
            }
            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void NotifyPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// The only constructor takes the value, so code that creates items must pass it.
        /// </summary>
        [Serializable]
        public class enumerationsItem
        {
            public enumerationsItem(string str)
            {
                this.value = str;
            }
            public string value { set; get; }
        }
        /// <summary>
        /// One device as the device list returns it. GetDeviceListFormClound parses the reply into
        /// a list of these.
        /// </summary>
        [Serializable]
        public class AddDeviceItemStruct
        {
            public string protocolType { get; set; }
            public string device_name { get; set; }
            public string oid { get; set; }
            public int deviceType { get; set; }
            public string addresses { get; set; }
            public string device_model { get; set; }
            public string fw_version { get; set; }
            public string hw_info { get; set; }
            public string mac { get; set; }
            public string net_id { get; set; }
            public string dev_id { get; set; }
        }
        /// <summary>
        /// Unsigned device list query with only homeId.
        /// </summary>
        [Serializable]
        public class GetDeviceList
        {
            public long homeId { set; get; }
        }
        /// <summary>
        /// The signed room query. GetRoomListFromClound sends it twice, once with roomType "ROOM"
        /// and once with "FLOOR", each time with page 1 and a huge page size.
        /// </summary>
        [Serializable]
        public class GetRoomListFromClounStrcut : SignAutograph
        {
            public long homeId { set; get; }
            public string roomType { set; get; }
            public long pageSize { set; get; }
            public long pageNo { set; get; }
        }
        /// <summary>
        /// Signed request of GetFunctionListFromClound for one gateway of a home.
        /// </summary>
        [Serializable]
        public class GetFunctionList : SignAutograph
        {
            public long homeId { set; get; }
            public long gatewayId { set; get; }
        }
        /// <summary>
        /// First step of the scene read. It lists the scene ids of one gateway.
        /// </summary>
        [Serializable]
        public class GetSceneList : SignAutograph
        {
            public long homeId { set; get; }
            public long gatewayId { set; get; }
        }
        [Serializable]
        public class GetLogicList : SignAutograph
        {
            public long homeId { set; get; }
            public long gatewayId { set; get; }
        }
        /// <summary>
        /// Second step of the scene read. It asks for the details of the ids the first step
        /// returned.
        /// </summary>
        [Serializable]
        public class GetSceneInfo : SignAutograph
        {
            public List<string> userSceneIds { set; get; }
        }
        [Serializable]
        public class GetLogicInfo : SignAutograph
        {
            public List<string> userLogicIds { set; get; }
        }
        /// <summary>
        /// Only userSceneId is used, to build GetSceneInfo. The other members come back but are not
        /// read.
        /// </summary>
        [Serializable]
        public class GetSceneListResponeItem : SignAutograph
        {
            public string userSceneId { set; get; }
            public long gatewayId { set; get; }
            public string sid { set; get; }
        }
        /// <summary>
        /// Only userLogicId is used. Blank ids are skipped before the detail request.
        /// </summary>
        [Serializable]
        public class GetLogicListResponeItem : SignAutograph
        {
            public string userLogicId { set; get; }
            public long gatewayId { set; get; }
            public string sid { set; get; }
        }
        /// <summary>
        /// Unsigned home list query. GetAccountHomeList sets homeType to "ALL".
        /// </summary>
        [Serializable]
        public class GetHomeList
        {
            public string homeType { set; get; }
        }
        /// <summary>
        /// Signed variant for delivered homes. GetAccountDeliveProject also sets homeType to "ALL".
        /// </summary>
        [Serializable]
        public class GetDeliveHomeList : SignAutograph
        {
            public string homeType { set; get; }
        }
        /// <summary>
        /// One part of a multipart form. Key is the form field name, which is "file" in
        /// AddSoftWareVersionFunction.
        /// </summary>
        [Serializable]
        public class FormItemModel
        {
            public string Key { get; set; }
            public string Value { get; set; }
            // 是否为文件类型数据
            public bool IsFile
            {
                get
                {
                    // No content means not a file. Content without a FileName throws, because a
                    // multipart file part needs a file name.
                    if (this.FileContent == null || this.FileContent.Length == 0)
                        return false;

                    if (this.FileContent != null && this.FileContent.Length > 0 && string.IsNullOrWhiteSpace(this.FileName))
                        throw new Exception("上传文件时 FileName 属性值不能为空");

                    return true;
                }
            }
            public string FileName { get; set; }
            public Stream FileContent { get; set; }
        }
        /// <summary>
        /// Request for the projects delivered to a debug user, filled from the account's userId and
        /// companyId.
        /// </summary>
        [Serializable]
        public class GetSecondaryCommissioningCompanyProjectListStruct : SignAutograph
        {
            public long companyId { get; set; }
            public long debugUserId { get; set; }
            public long pageSize { set; get; }
            public long pageNo { set; get; }
        }
        /// <summary>
        /// One page request for a company's projects of one type. GetCompanyALLProjectList and
        /// CheckCompanyProjectDebugStatus send it.
        /// </summary>
        [Serializable]
        public class GetALLCompanyProjectList : SignAutograph
        {
            public long companyId { get; set; }
            public string projectType { set; get; }
            public long pageSize { set; get; }
            public long pageNo { set; get; }
        }
        /// <summary>
        /// Query for the company's debug users. userName stays null when getCompanyDebugUserList
        /// sends it.
        /// </summary>
        [Serializable]
        public class GetCompanyDuberUser : SignAutograph
        {
            public long companyId { set; get; }
            public string userName { set; get; }
        }
        /// <summary>
        /// One debug user. userId is the value that AllocationUserFuncion expects as UserId.
        /// </summary>
        [Serializable]
        public class CompanyDebugUserItem
        {
            public long userId { set; get; }
            public string userName { set; get; }
        }
        /// <summary>
        /// House page query filtered by project code and debug user, used by
        /// GetAccountClounProject.
        /// </summary>
        [Serializable]
        public class GetCloundProjectStruct : SignAutograph
        {
            public string communityCode { set; get; }
            public long debugUserId { get; set; }
            public long pageSize { get; set; }
            public long pageNo { get; set; }
        }
        /// <summary>
        /// The same house page query without the debug user, so it covers every house of the
        /// project. GetCompanyProjectAllHouseFunction uses it.
        /// </summary>
        [Serializable]
        public class GetCompanyProjectAllHouse : SignAutograph
        {
            public string communityCode { set; get; }
            public long pageSize { get; set; }
            public long pageNo { get; set; }
        }
        /// <summary>
        /// Template list query. sourcePlatform "buspro" together with PrivateTemplate or
        /// SharedTemplate decides which list comes back.
        /// </summary>
        [Serializable]
        public class GetTemplateStruct : SignAutograph
        {
            public string sourcePlatform { set; get; }
            public string templateVisiable { get; set; }
            public long pageSize { get; set; }
            public long pageNo { get; set; }
        }
        /// <summary>
        /// Company project query of GetCompanyProjectList. protocolType is an int here and is sent
        /// as 3, while other requests carry the protocol as text.
        /// </summary>
        [Serializable]
        public class GetCompanyProjectStrcut : SignAutograph
        {
            public long companyId { set; get; }
            public long debugUserId { set; get; }
            public int protocolType { set; get; }
            public long pageSize { get; set; }
            public long pageNo { get; set; }
        }
        /// <summary>
        /// totalPage drives the paging loops. The list elements are full CompanyProject objects,
        /// which CheckCompanyList can add to CsConst.myCompanyProject unchanged.
        /// </summary>
        [Serializable]
        public class GetCompanyProjectRespone
        {
            public long totalPage { set; get; }
            public List<CompanyProject> list = new List<CompanyProject>();
        }
        /// <summary>
        /// House page reply. totalPage ends the paging loops that read it.
        /// </summary>
        [Serializable]
        public class GetCloundProjectRespone
        {
            public long pageSize { set; get; }
            public long pageNo { set; get; }
            public long totalPage { set; get; }
            public long totalCount { set; get; }
            public List<CloundProjectStruct> list = new List<CloundProjectStruct>();
        }
        /// <summary>
        /// One cloud house. buildNum, unitNum and floorNum may be null or text containing "null",
        /// and the readers in this class map both cases to "1".
        /// </summary>
        [Serializable]
        public class CloundProjectStruct
        {
            public string buildNum { set; get; }
            public string unitNum { set; get; }
            public string floorNum { set; get; }
            public string floorName { set; get; }
            public string buildName { set; get; }
            public string unitName { set; get; }
            public int debugStatus { set; get; }
            public string houseNo { set; get; }
            public long houseId { set; get; }
            public bool isBindGateway { set; get; }
            public long houseLayoutId { set; get; }
            public string houseLayoutName { set; get; }
            public string houseMemo { set; get; }
            public string houseName { set; get; }
            public string housePhoneNumber { set; get; }
            public string qrCode { set; get; }
            public string configUrl { set; get; }
            public long templateId { set; get; }
            public string templateName { set; get; }
            public long userId { set; get; }
            public string userName { set; get; }
            public long debugTime { set; get; }
            public string communityCode { set; get; }
            public long communityId { set; get; }
            public string localSecret { set; get; }

        }

        /// <summary>
        /// Template list reply. list starts empty.
        /// </summary>
        [Serializable]
        public class GetTemplateListRespone
        {
            public List<TemplateStruct> list = new List<TemplateStruct>();
        }

        /// <summary>
        /// One template. SetProjectStruct maps templateName to communityName and copies most other
        /// members by name.
        /// </summary>
        [Serializable]
        public class TemplateStruct
        {
            public string appSource { set; get; }
            public long companyId { set; get; }
            public long sourceUserId { set; get; }
            public string templateName { set; get; }
            public string templateVisiable { set; get; }
            public long tenantId { set; get; }
            public long userId { set; get; }
            public string configUrl { set; get; }
            public string sourceUserName { set; get; }
            public long templateId { set; get; }
            public long createTime { set; get; }
        }
        /// <summary>
        /// First link of the driver chain. The driverTypeId from GetDriverCodeTypeList is the key
        /// that GetDriverCodeList sends.
        /// </summary>
        [Serializable]
        public class GetDriverCodeTypeRespone
        {
            public long driverTypeId { set; get; }
            public string driverTypeName { set; get; }
        }
        /// <summary>
        /// Sent by GetDriverCodeList, which fills only driverTypeId and the paging members.
        /// driverNameOrCode, order and sort stay null.
        /// </summary>
        [Serializable]
        public class GetDriverListByDriverTypeID : SignAutograph
        {
            public string driverNameOrCode { set; get; }
            public long driverTypeId { set; get; }
            public string order { set; get; }
            public long pageNo { set; get; }
            public long pageSize { set; get; }
            public string sort { set; get; }
        }
        /// <summary>
        /// One driver. Its driverId is the key that GetDriverVersionList sends.
        /// </summary>
        [Serializable]
        public class GetDriverListByDriverTypeIDResponItem
        {
            public string brandId { set; get; }
            public string brandName { set; get; }
            public string driverCode { set; get; }
            public string driverDescribeCn { set; get; }
            public string driverDescribeEn { set; get; }
            public long driverId { set; get; }
            public string driverImgUrl { set; get; }
            public string driverNameCn { set; get; }
            public string driverNameEn { set; get; }
            public long driverTypeId { set; get; }
            public string driverTypeName { set; get; }
            public long modifyTime { set; get; }
            public string osImageId { set; get; }
        }
        /// <summary>
        /// list is a property without an initializer, so a reply without it leaves list null even
        /// though the wrapper is not null.
        /// </summary>
        [Serializable]
        public class GetDriverListByDriverTypeIDRespon
        {
            public List<GetDriverListByDriverTypeIDResponItem> list { set; get; }
        }
        /// <summary>
        /// Sent by GetDriverVersionList with one driver's id and the huge page size.
        /// </summary>
        [Serializable]
        public class GetDriverCodeNewVersionByDriverID : SignAutograph
        {
            public long driverId { set; get; }
            public long pageNo { set; get; }
            public long pageSize { set; get; }
        }
        /// <summary>
        /// Sent by GetSoftWareList with a fixed application name and one huge page.
        /// </summary>
        [Serializable]
        public class GetSoftWareListStruct : SignAutograph
        {
            public string appName { set; get; }
            public long pageNo { set; get; }
            public long pageSize { set; get; }
        }
        /// <summary>
        /// Software list reply. list starts empty.
        /// </summary>
        [Serializable]
        public class GetSoftWareListRespone
        {
            public long totalCount { set; get; }
            public long totalPage { set; get; }
            public long pageNo { set; get; }
            public long pageSize { set; get; }
            public List<GetSoftWareListResponeItem> list = new List<GetSoftWareListResponeItem>();
        }

        /// <summary>
        /// One application. Its appId is the key for both GetSoftWareVersionList and
        /// AddSoftWareVersion.
        /// </summary>
        [Serializable]
        public class GetSoftWareListResponeItem
        {
            public string appCode { set; get; }
            public long appId { set; get; }
            public string appName { set; get; }
            public string enforceType { set; get; }
            public string packageSize { set; get; }
            public string version { set; get; }
        }
        /// <summary>
        /// Sent by GetSoftWareVersionList. releaseSystem, order and sort stay null there.
        /// </summary>
        [Serializable]
        public class GetSoftWareVersionListStruct : SignAutograph
        {
            public long appId { set; get; }
            public long pageNo { set; get; }
            public long pageSize { set; get; }
            public string releaseSystem { set; get; }
            public string order { set; get; }
            public string sort { set; get; }
        }
        /// <summary>
        /// Version list reply. list starts empty.
        /// </summary>
        [Serializable]
        public class GetSoftWareVersionListRespone
        {
            public long totalCount { set; get; }
            public long totalPage { set; get; }
            public long pageNo { set; get; }
            public long pageSize { set; get; }
            public List<GetSoftWareVersionListResponeItem> list = new List<GetSoftWareVersionListResponeItem>();
        }

        [Serializable]
        public class GetSoftWareVersionListResponeItem
        {
            public string appName { set; get; }
            public string enforceType { set; get; }
            public bool isEnforce { set; get; }
            public string packageSize { set; get; }
            public string packageUrl { set; get; }
            public string releaseSystem { set; get; }
            public string releaseSystemName { set; get; }
            public string remark { set; get; }
            /// <summary>
            /// Turns a version string into one comparable integer: major * 1000000 + minor * 1000 +
            /// patch. For example "V1.2.3" gives 1*1000000 + 2*1000 + 3 = 1002003. A string with
            /// fewer than three dot-separated parts gives 0. Any part after the third is ignored,
            /// and a non-numeric part throws FormatException. version must not be null.
            /// </summary>
            public string version { set; get; }
            public long versionId { set; get; }
            /// <summary>
            /// The packing keeps versions in order only while minor and patch stay below 1000.
            /// "1.1000.0" gives 1000000 + 1000000 + 0 = 2000000, the same as "2.0.0". The value is
            /// recomputed on every read.
            /// </summary>
            public int intNewVersion
            {
                get
                {
                    int a = 0;
                    // The dot check runs on the raw string, and the "V"/"v" prefix is stripped
                    // only after it. So "V1.2" still fails the three-part test and yields 0.
                    if (version.Contains(".") && version.Split('.').Length >= 3)
                    {
                        string strVersion = version.Replace("V", "").Replace("v", "");
                        a = Convert.ToInt32(strVersion.Split('.')[0]) * 1000000 + Convert.ToInt32(strVersion.Split('.')[1]) * 1000 + Convert.ToInt32(strVersion.Split('.')[2]);
                    }
                    return a;
                }
            }
        }
        /// <summary>
        /// Sent by AddSoftWareVersionFunction. packageUrl comes from the upload reply, and the
        /// size, suffix, remark and version text are fixed.
        /// </summary>
        [Serializable]
        public class AddSoftWareVersion : SignAutograph
        {
            public long appId { set; get; }
            public bool isEnforce { set; get; }
            public string packageSize { set; get; }
            public string packageSuffix { set; get; }
            public string packageUrl { set; get; }
            public string remark { set; get; }
            public string version { set; get; }
        }
        /// <summary>
        /// list is a property without an initializer, so it can be null after a parse.
        /// </summary>
        [Serializable]
        public class GetDriverCodeNewVersionRespone
        {
            public List<GetDriverCodeVersionListItem> list { set; get; }
        }
        /// <summary>
        /// One driver version, with its file URL and checksum as the cloud reports them.
        /// </summary>
        [Serializable]
        public class GetDriverCodeVersionListItem
        {
            public long downloadCount { set; get; }
            public string driverFileUrl { set; get; }
            public string driverFree { set; get; }
            public long driverId { set; get; }
            public string driverName { set; get; }
            public string driverStatus { set; get; }
            public string driverMd5 { set; get; }
            public string driverTag { set; get; }
            public string driverVersion { set; get; }
            public string driverVersionCode { set; get; }
            public string driverVersionDesc { set; get; }
            public long driverVersionId { set; get; }
            public string driverVersionType { set; get; }
            public long modifyTime { set; get; }
            public string saleStatus { set; get; }
        }
        /// <summary>
        /// Request of GetCloundDriverLisceseListByHomeID, holding only the home id.
        /// </summary>
        [Serializable]
        public class GetCloundDriverLisceseListByHomeIDStruct : SignAutograph
        {
            public long homeId { set; get; }
        }
        /// <summary>
        /// Sent by CheckLicense. licenseType is not set there and goes out as null.
        /// </summary>
        [Serializable]
        public class LisceneseCheck : SignAutograph
        {
            public long homeId { set; get; }
            public string licenseType { set; get; }
            public string license { set; get; }
            public string driverCode { set; get; }
        }
        /// <summary>
        /// Sent by DownGateWayDriverOTAFunction. gatewayId is a string here, while other requests
        /// use long ids.
        /// </summary>
        [Serializable]
        public class DownDirverOTAByClound : SignAutograph
        {
            public long homeId { set; get; }
            public string gatewayId { set; get; }
            public string oid { set; get; }
            public long driverVersionId { set; get; }
            public object ext_objects { set; get; }
        }
        /// <summary>
        /// A license of one driver for a home. It derives from SignAutograph even though it is only
        /// parsed from replies.
        /// </summary>
        [Serializable]
        public class CloundDriverLisceseItem : SignAutograph
        {
            public string driverCode { set; get; }
            public bool driverFree { set; get; }
            public string expiryDate { set; get; }
            public object extendObj { set; get; }
            public string license { set; get; }
            public long homeId { set; get; }
            public bool passCheck { set; get; }
        }
        /// <summary>
        /// Token reply of LoginAlteVoEvvaRix. access_token, refresh_token and expires_in are copied
        /// onto the account, and SignTime is not read there.
        /// </summary>
        [Serializable]
        public class AlteVoEvvaRixAuthAccountRepObj
        {
            public string access_token { set; get; }
            public int expires_in { set; get; }
            public string userUuid { set; get; }
            public string refresh_token { set; get; }
            public DateTime SignTime { set; get; }
        }
        /// <summary>
        /// A city, the top of the location chain. Each level's uuid is the parent key of the next
        /// request, and each child struct names its parent in a member ending in Uuid.
        /// </summary>
        [Serializable]
        public class AlteVoCityStruct
        {
            public string cityCode { set; get; }
            public string name { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// A project under a city. cityUuid points back to its parent, and uuid is the key for its
        /// land parcels.
        /// </summary>
        [Serializable]
        public class AlteVoProjectStruct
        {
            public string cityUuid { set; get; }
            public string name { set; get; }
            public string projectCode { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// A land parcel under a project. uuid is the key for its buildings.
        /// </summary>
        [Serializable]
        public class AlteVoLandParcelsStruct
        {
            public string landParcelCode { set; get; }
            public string name { set; get; }
            public string projectUuid { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// A building under a land parcel. uuid is the key for its units.
        /// </summary>
        [Serializable]
        public class AlteVoBuildingStruct
        {
            public string landParcelUuid { set; get; }
            public string buildingCode { set; get; }
            public string name { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// A unit under a building. uuid is the key for its floors.
        /// </summary>
        [Serializable]
        public class AlteVoUnitStruct
        {
            public string buildingUuid { set; get; }
            public string unitCode { set; get; }
            public string name { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// A floor under a unit. uuid is the key for its rooms.
        /// </summary>
        [Serializable]
        public class AlteVoFloorStruct
        {
            public string unitUuid { set; get; }
            public string floorCode { set; get; }
            public string name { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// A room, the bottom of the chain. A room uuid is the kind of value
        /// CreatProjectCommissionWithAlteVoEvvaRix links to a home.
        /// </summary>
        [Serializable]
        public class AlteVoRoomsStruct
        {
            public string floorUuid { set; get; }
            public string roomCode { set; get; }
            public string name { set; get; }
            public string uuid { set; get; }
        }
        /// <summary>
        /// Create request for a commission link. homelist is attached after signing, and each call
        /// puts one entry in it.
        /// </summary>
        [Serializable]
        public class AlteVoEvvaRixProjectIdAndRENVETOHomeIdObj : SignAutograph
        {
            public string projectId { set; get; }
            public List<AlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj> homelist { set; get; }
        }
        /// <summary>
        /// One link from a home id to a uid.
        /// </summary>
        [Serializable]
        public class AlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj
        {
            public long homeId { set; get; }
            public string uid { set; get; }
        }
        /// <summary>
        /// Update request for commission links. mdylist is attached after signing, and each call
        /// puts one entry in it.
        /// </summary>
        [Serializable]
        public class UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdObj : SignAutograph
        {
            public List<UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj> mdylist { set; get; }
        }
        /// <summary>
        /// One link to update, named by its id, with its new home, uid and project.
        /// </summary>
        [Serializable]
        public class UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj
        {
            public long homeId { set; get; }
            public long id { set; get; }
            public string uid { set; get; }
            public string projectId { set; get; }
        }
        /// <summary>
        /// Page request of GetProjectCommissionWithAlteVoEvvaRix.
        /// </summary>
        [Serializable]
        public class GetAlteVoProjectCommission : SignAutograph
        {
            public long pageSize { get; set; }
            public long pageNo { get; set; }
        }
        /// <summary>
        /// Commission list reply. totalPage ends the paging loop.
        /// </summary>
        [Serializable]
        public class GetCloundAlteVoEvvaRixProjectRespone
        {
            public long pageSize { set; get; }
            public long pageNo { set; get; }
            public long totalPage { set; get; }
            public long totalCount { set; get; }
            public List<CloundAlteVoEvvaRixProjectStruct> list = new List<CloundAlteVoEvvaRixProjectStruct>();
        }
        /// <summary>
        /// One stored link between a home and a uid under a project.
        /// </summary>
        [Serializable]
        public class CloundAlteVoEvvaRixProjectStruct
        {
            public long commissionId { set; get; }
            public long homeId { set; get; }
            public string projectId { set; get; }
            public string uid { set; get; }
        }
        /// <summary>
        /// Sent by GetAllFirmwareList with protocolType "BUSPRO" and the caller's category.
        /// </summary>
        [Serializable]
        public class GetFirmwareListStruct : SignAutograph
        {
            public string protocolType { set; get; }
            public string categoryCode { set; get; }
            public long pageSize { get; set; }
            public long pageNo { get; set; }
        }
        /// <summary>
        /// Firmware list reply. totalPage ends the paging loop.
        /// </summary>
        [Serializable]
        public class GetFirmwareListRespone
        {
            public long totalPage { set; get; }
            public List<GetFirmwareListItem> list = new List<GetFirmwareListItem>();
        }

        /// <summary>
        /// One firmware entry. GetAllFirmwareList keeps only entries that have a non-blank
        /// thirdBrandName.
        /// </summary>
        [Serializable]
        public class GetFirmwareListItem
        {
            public string firmwareId { set; get; }
            public string categoryCode { set; get; }
            public string categoryName { set; get; }
            public string firmwareVersionId { set; get; }
            public string thirdBrandName { set; get; }
            public string firmwareNameCn { set; get; }
        }

        /// <summary>
        /// startTime and endTime are nullable. GetAllFirmwareVersionList never sets them, and its
        /// serializer leaves null members out.
        /// </summary>
        [Serializable]
        public class GetFirmwareVersionListStruct : SignAutograph
        {
            public string categoryFirstCode { set; get; }
            public long pageNo { get; set; }
            public long pageSize { get; set; }
            public long? startTime { set; get; }
            public long? endTime { set; get; }
        }
        /// <summary>
        /// Firmware version reply. totalPage ends the paging loop.
        /// </summary>
        [Serializable]
        public class GetFirmwareVersionListRespone
        {
            public long totalPage { set; get; }
            public List<GetFirmwareVersionListItem> list = new List<GetFirmwareVersionListItem>();
        }

        /// <summary>
        /// One firmware version. These items end up in CsConst.FirmwareVersionList.
        /// </summary>
        [Serializable]
        public class GetFirmwareVersionListItem
        {
            public long firmwareId { set; get; }
            public string firmwareNameCn { set; get; }
            public string categoryName { set; get; }
            public string categoryCode { set; get; }
            public string thirdBrandNames { set; get; }
            public string hardwareModel { set; get; }
            public string firmwareVersion { set; get; }
            public string firmwareVersionDesc { set; get; }
            public long versionUpdateTime { set; get; }
        }


        /// <summary>
        /// Sent by GetProductCategoryList with categoryType 1 and the caller's parentCode.
        /// </summary>
        [Serializable]
        public class GetProductCategoryListStruct : SignAutograph
        {
            public string parentCode { set; get; }
            public int categoryType { set; get; }
        }
        /// <summary>
        /// One product category as the cloud returns it.
        /// </summary>
        [Serializable]
        public class GetProductCategoryListRespone
        {
            public string categoryId { set; get; }
            public string categoryCode { set; get; }
            public string categoryName { set; get; }
            public long categoryType { set; get; }
            public string categoryDesc { set; get; }
            public string parentCode { set; get; }
            public string parentName { set; get; }
            public long status { set; get; }
            public long sort { set; get; }
            public long createTime { set; get; }
        }

        /// <summary>
        /// The member names are sent as the auth_type text, so renaming a member changes the
        /// request.
        /// </summary>
        public enum AlteVoLogicauth_type
        {
            pwd = 0,
            sms = 1,
            uuid = 2,
        }

        /// <summary>
        /// Requests a token from the developer auth endpoint. pwd and sms both use the password
        /// grant, and uuid uses the stored refresh token. The account's tokens and expiry change
        /// only when a non-empty response parses. Returns false otherwise.
        /// </summary>
        public static bool LoginAlteVoEvvaRix(AlteVoLogicauth_type auth_type, AccountInfo AccountTmp)
        {
            // The dictionary keys are the request fields. client_id and client_secret carry fixed
            // values.
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            LogicObjDic.Add("client_id", "<CLIENT_ID>");
            LogicObjDic.Add("client_secret", "<CLIENT_SECRET>");
            // auth_type goes out as the enum member name, for example "sms".
            LogicObjDic.Add("auth_type", auth_type.ToString());
            // A value outside the three members, such as a cast integer, adds neither a grant_type
            // nor credentials.
            if (auth_type == AlteVoLogicauth_type.pwd || auth_type == AlteVoLogicauth_type.sms)
            {
                // pwd and sms both send the password grant with fixed username and password
                // values.
                LogicObjDic.Add("grant_type", "password");
                LogicObjDic.Add("password", "<PASSWORD>");
                LogicObjDic.Add("username", "<USERNAME>");
            }
            else if (auth_type == AlteVoLogicauth_type.uuid)
            {
                LogicObjDic.Add("grant_type", "refresh_token");
                // The uuid path needs the refresh token from an earlier login. A null token is
                // still added to the dictionary.
                LogicObjDic.Add("refresh_token", AccountTmp.refresh_token);
            }
            // The true, false flag pair here differs from the false, true pair the location calls
            // pass. The account is handed over as well.
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strAuthOauthTokenAlteVoEvvaRix, LogicObjDic, true, false, AccountTmp);
            if (strResponse != "")
            {
                // A non-empty body that is not valid JSON makes DeserializeObject throw instead of
                // returning false.
                AlteVoEvvaRixAuthAccountRepObj LoginObj = JsonConvert.DeserializeObject<AlteVoEvvaRixAuthAccountRepObj>(strResponse);
                if (LoginObj != null)
                {
                    // The token, the refresh token and the lifetime are replaced together, so a
                    // later uuid login uses the refresh token received here.
                    AccountTmp.altevo_token = LoginObj.access_token;
                    AccountTmp.refresh_token = LoginObj.refresh_token;
                    AccountTmp.expires_in = LoginObj.expires_in;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Root of the location tree. Each Get...List call below takes one level's item and asks
        /// for its children by that item's uuid: city, project, land parcel, building, unit, floor,
        /// room. Every call returns null on an empty response.
        /// </summary>
        public static List<AlteVoCityStruct> GetAlteVoCityList(AccountInfo AccountTmp)
        {
            // The result starts null, so a caller can tell an empty reply (null) from a reply that
            // lists no cities (an empty list).
            List<AlteVoCityStruct> CityObj = null;
            // No body is sent for the top level. Every city visible to the account comes back.
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationCitiesFindSomeAlteVoEvvaRix, null, false, true, AccountTmp);
            if (strResponse != "")
            {
                CityObj = JsonConvert.DeserializeObject<List<AlteVoCityStruct>>(strResponse);
            }
            return CityObj;
        }
        public static List<AlteVoProjectStruct> GetAlteVoProjectList(AlteVoCityStruct AlteVoEvvaRixCityRepObjTmp, AccountInfo AccountTmp)
        {
            List<AlteVoProjectStruct> ObjArrary = null;
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            // The parent's uuid is the only filter, and a null parent throws here before any
            // request.
            LogicObjDic.Add("cityUuid", AlteVoEvvaRixCityRepObjTmp.uuid);
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationProjectsFindSomeAlteVoEvvaRix, LogicObjDic, false, true, AccountTmp);
            if (strResponse != "")
            {
                ObjArrary = JsonConvert.DeserializeObject<List<AlteVoProjectStruct>>(strResponse);
            }
            return ObjArrary;
        }
        public static List<AlteVoLandParcelsStruct> GetAlteVoLandParcelList(AlteVoProjectStruct AlteVoEvvaRixProjectsRepObjTmp, AccountInfo AccountTmp)
        {
            List<AlteVoLandParcelsStruct> ObjArrary = null;
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            // Same pattern one level down: the project's uuid selects its land parcels.
            LogicObjDic.Add("projectUuid", AlteVoEvvaRixProjectsRepObjTmp.uuid);
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationLandParcelsFindSomeAlteVoEvvaRix, LogicObjDic, false, true, AccountTmp);
            if (strResponse != "")
            {
                ObjArrary = JsonConvert.DeserializeObject<List<AlteVoLandParcelsStruct>>(strResponse);
            }
            return ObjArrary;
        }
        public static List<AlteVoBuildingStruct> GetAlteVoBuildingList(AlteVoLandParcelsStruct AlteVoLandParcelsStructTmp, AccountInfo AccountTmp)
        {
            List<AlteVoBuildingStruct> ObjArrary = null;
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            // The land parcel's uuid selects its buildings.
            LogicObjDic.Add("landParcelUuid", AlteVoLandParcelsStructTmp.uuid);
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationBuildingsFindSomeAlteVoEvvaRix, LogicObjDic, false, true, AccountTmp);
            if (strResponse != "")
            {
                ObjArrary = JsonConvert.DeserializeObject<List<AlteVoBuildingStruct>>(strResponse);
            }
            return ObjArrary;
        }
        public static List<AlteVoUnitStruct> GetAlteVoUnitList(AlteVoBuildingStruct AlteVoBuildingStructTmp, AccountInfo AccountTmp)
        {
            List<AlteVoUnitStruct> ObjArrary = null;
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            // The building's uuid selects its units.
            LogicObjDic.Add("buildingUuid", AlteVoBuildingStructTmp.uuid);
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationUnitFindSomeAlteVoEvvaRix, LogicObjDic, false, true, AccountTmp);
            if (strResponse != "")
            {
                ObjArrary = JsonConvert.DeserializeObject<List<AlteVoUnitStruct>>(strResponse);
            }
            return ObjArrary;
        }
        public static List<AlteVoFloorStruct> GetAlteVoFloorList(AlteVoUnitStruct AlteVoUnitStructTmp, AccountInfo AccountTmp)
        {
            List<AlteVoFloorStruct> ObjArrary = null;
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            // The unit's uuid selects its floors.
            LogicObjDic.Add("unitUuid", AlteVoUnitStructTmp.uuid);
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationFloorsFindSomeAlteVoEvvaRix, LogicObjDic, false, true, AccountTmp);
            if (strResponse != "")
            {
                ObjArrary = JsonConvert.DeserializeObject<List<AlteVoFloorStruct>>(strResponse);
            }
            return ObjArrary;
        }
        public static List<AlteVoRoomsStruct> GetAlteVoRoomList(AlteVoFloorStruct AlteVoUnitStructTmp, AccountInfo AccountTmp)
        {
            List<AlteVoRoomsStruct> ObjArrary = null;
            Dictionary<string, string> LogicObjDic = new Dictionary<string, string>();
            // The parameter is a floor, and its uuid selects the rooms.
            LogicObjDic.Add("floorUuid", AlteVoUnitStructTmp.uuid);
            string strResponse = CommonHttpHlper.AlteVoPostFunction(strLocationRoomsFindSomeAlteVoEvvaRix, LogicObjDic, false, true, AccountTmp);
            if (strResponse != "")
            {
                ObjArrary = JsonConvert.DeserializeObject<List<AlteVoRoomsStruct>>(strResponse);
            }
            return ObjArrary;
        }




        /// <summary>
        /// Looks up which home and account a gateway MAC is bound to. Returns null on a nonzero
        /// code.
        /// </summary>
        public static GetBindedGatewayInfoRespone GetBindedGatewayInfoFunction(string mac, AccountInfo AccountInfoTmp)
        {
            GetBindedGatewayInfoRespone RepObj = null;
            GetBindedGatewayInfo ParamObj = new GetBindedGatewayInfo();
            // The MAC is sent exactly as given. Unlike in the device-secret calls, it is not
            // upper-cased or stripped.
            ParamObj.mac = mac;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            // The sign is taken after mac, appKey and timestamp are set, so GetLoginSign sees all
            // three.
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetBindedMacHomeInfo, strParam, true, AccountInfoTmp);
            // A zero code with null data serializes to "null", which parses back to null, so the
            // method returns null in that case too.
            if (rm_item.code == 0)
            {
                // Serializing the untyped data and parsing the JSON again turns it into this
                // class. The same round trip is used throughout this class.
                RepObj = JsonConvert.DeserializeObject<GetBindedGatewayInfoRespone>(JsonConvert.SerializeObject(rm_item.data));
            }
            return RepObj;
        }
        /// <summary>
        /// Asks the cloud to check one driver license for a home. The raw reply is returned, so the
        /// caller decides what each code means.
        /// </summary>
        public static CloundStruct.CloundReceiveDataNew CheckLicense(long homeId, GateWayCommon.DriverLicenseObj DriverLicenseObjTmp, AccountInfo AccountInfoTmp)
        {
            LisceneseCheck ParamObj = new LisceneseCheck();
            ParamObj.homeId = homeId;
            ParamObj.driverCode = DriverLicenseObjTmp.driver_code;
            ParamObj.license = DriverLicenseObjTmp.license;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strLicenseReponeToClound, strParam, true, AccountInfoTmp);
            return rm_item;
        }
        /// <summary>
        /// Clears the shared OTA progress collection before the request so progress from an earlier
        /// upgrade is not mixed in. Convert.ToInt64 throws if the gateway's homeId is not numeric.
        /// </summary>
        public static CloundStruct.CloundReceiveDataNew DownGateWayDriverOTAFunction(GateWayCommon GateWayCommonTmp, long driverVersionId, AccountInfo AccountInfoTmp)
        {
            UDPReceive.OTAProcess.Clear();
            DownDirverOTAByClound ParamObj = new DownDirverOTAByClound();
            ParamObj.homeId = Convert.ToInt64(GateWayCommonTmp.objects.homeId);
            // Only homeId, oid and driverVersionId carry values. gatewayId and ext_objects go out
            // as null.
            ParamObj.oid = GateWayCommonTmp.objects.oid;
            ParamObj.driverVersionId = driverVersionId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            // The reply is returned without a code check, so the caller must read it.
            return CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDownGatewayDriverOTA, strParam, true, AccountInfoTmp);
        }
        /// <summary>
        /// Never returns null. A failed call, empty "{}" data or a null parse all give an empty
        /// list.
        /// </summary>
        public static List<CloundDriverLisceseItem> GetCloundDriverLisceseListByHomeID(AccountInfo AccountInfoTmp, long HomeID)
        {
            GetCloundDriverLisceseListByHomeIDStruct ParamObj = new GetCloundDriverLisceseListByHomeIDStruct();
            List<CloundDriverLisceseItem> RetObj = new List<CloundDriverLisceseItem>();
            ParamObj.homeId = HomeID;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetCloumnDriverLicense, strParam, true, AccountInfoTmp);
            // The "{}" test compares data's text form and catches only an empty object. Any other
            // data is parsed as a list.
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<List<CloundDriverLisceseItem>>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new List<CloundDriverLisceseItem>();
            return RetObj;
        }


        /// <summary>
        /// Uploads the file, then registers a version with fixed metadata under the first
        /// application returned by GetSoftWareList. The result of that registration is returned.
        /// </summary>
        public static bool AddSoftWareVersionFunction(AccountInfo AccountInfoTmp, string strPath)
        {
            List<FormItemModel> listItem = new List<FormItemModel>();
            FormItemModel FormItemModelTmp = new FormItemModel();
            // FileName must not be blank, because IsFile throws when there is content without a
            // name.
            FormItemModelTmp.FileName = Path.GetFileName(strPath);
            FormItemModelTmp.Key = "file";
            // The stream is opened with FileShare.ReadWrite so a file still held open by another
            // writer can be read.
            FormItemModelTmp.FileContent = new System.IO.FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            listItem.Add(FormItemModelTmp);
            // The upload comes first. Without a stored file URL, no version is registered.
            UploadFileRespone rm = CommonHttpHlper.PostForm(strUploadFile, listItem, AccountInfoTmp);
            if (rm != null && rm.code == 0 && rm.data != null)
            {
                // The application list is requested only after the upload succeeds, so a failed
                // upload sends no second request.
                GetSoftWareListRespone mGetSoftWareListRespone = GetSoftWareList(AccountInfoTmp);
                if (mGetSoftWareListRespone != null && mGetSoftWareListRespone.list.Count > 0)
                {
                    foreach (GetSoftWareListResponeItem GetSoftWareListResponeItemTmp in mGetSoftWareListRespone.list)
                    {
                        AddSoftWareVersion mAddSoftWareVersion = new AddSoftWareVersion();
                        mAddSoftWareVersion.appKey = "<APP_KEY>";
                        mAddSoftWareVersion.timestamp = CommonFunction.GetTimestampInt();
                        mAddSoftWareVersion.appId = GetSoftWareListResponeItemTmp.appId;
                        mAddSoftWareVersion.isEnforce = false;
                        mAddSoftWareVersion.packageSize = "6M";
                        mAddSoftWareVersion.packageSuffix = "exe";
                        // packageUrl ties the new version to the file that was just uploaded.
                        mAddSoftWareVersion.packageUrl = rm.data.url;
                        mAddSoftWareVersion.remark = "1.增加新设备支持\r\n2.调整软件编辑方式、增加情景模式\r\n3.修改已知问题";
                        mAddSoftWareVersion.version = "1.1.485.20211110";
                        // The sign is taken after every member is set, so it reflects the full
                        // version request.
                        mAddSoftWareVersion.sign = CommonFunction.GetLoginSign(mAddSoftWareVersion, "");
                        string strParam = JsonConvert.SerializeObject(mAddSoftWareVersion);
                        CloundStruct.CloundReceiveDataNew mCloundReceiveDataNew = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddSoftWareVersion, strParam, true, AccountInfoTmp);
                        return mCloundReceiveDataNew.code == 0;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the company's debug users. The list starts empty, so a failed call or "{}" data
        /// gives an empty list, not null.
        /// </summary>
        public static List<CompanyDebugUserItem> getCompanyDebugUserList(AccountInfo AccountInfoTmp)
        {
            List<CompanyDebugUserItem> list = new List<CompanyDebugUserItem>();
            GetCompanyDuberUser ParamObj = new GetCompanyDuberUser();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            // companyId comes from the account, so only that company's users come back. userName
            // stays null.
            ParamObj.companyId = AccountInfoTmp.companyId;
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetCompanyDebugUserList, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
            {
                list = JsonConvert.DeserializeObject<List<CompanyDebugUserItem>>(JsonConvert.SerializeObject(rm_item.data));
            }
            return list;
        }
        /// <summary>
        /// Returns an empty reply object rather than null on any failure, so callers can read list
        /// directly.
        /// </summary>
        public static GetSoftWareListRespone GetSoftWareList(AccountInfo AccountInfoTmp)
        {
            GetSoftWareListRespone RetObj = new GetSoftWareListRespone();
            GetSoftWareListStruct ParamObj = new GetSoftWareListStruct();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            // Only the application with this fixed name is requested.
            ParamObj.appName = "RENVETO Studio";
            ParamObj.pageNo = 1;
            // int.MaxValue as the page size asks for everything in one page. The same approach is
            // used by the other list calls here.
            ParamObj.pageSize = int.MaxValue;
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetSoftwareList, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<GetSoftWareListRespone>(JsonConvert.SerializeObject(rm_item.data));
            // Data that parses from JSON null would give null here, and this reset turns it into
            // an empty reply.
            if (RetObj == null)
                RetObj = new GetSoftWareListRespone();
            return RetObj;
        }
        /// <summary>
        /// Lists the versions of one application by appId, with the same failure handling as
        /// GetSoftWareList. SoftWareItem must not be null.
        /// </summary>
        public static GetSoftWareVersionListRespone GetSoftWareVersionList(GetSoftWareListResponeItem SoftWareItem, AccountInfo AccountInfoTmp)
        {
            GetSoftWareVersionListRespone RetObj = new GetSoftWareVersionListRespone();
            GetSoftWareVersionListStruct ParamObj = new GetSoftWareVersionListStruct();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.appId = SoftWareItem.appId;
            ParamObj.pageNo = 1;
            ParamObj.pageSize = int.MaxValue;
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetSoftwareVersionList, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<GetSoftWareVersionListRespone>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new GetSoftWareVersionListRespone();
            return RetObj;
        }
        /// <summary>
        /// Last step of the driver chain: the versions of one driver. The reply object is never
        /// null, but its list can be, because that property has no initializer.
        /// </summary>
        public static GetDriverCodeNewVersionRespone GetDriverVersionList(AccountInfo AccountInfoTmp, GetDriverListByDriverTypeIDResponItem GetDriverListByDriverTypeIDResponTmp)
        {
            GetDriverCodeNewVersionRespone RetObj = new GetDriverCodeNewVersionRespone();
            GetDriverCodeNewVersionByDriverID ParamObj = new GetDriverCodeNewVersionByDriverID();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.driverId = GetDriverListByDriverTypeIDResponTmp.driverId;
            ParamObj.pageNo = 1;
            ParamObj.pageSize = int.MaxValue;
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetDriverNewVersion, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<GetDriverCodeNewVersionRespone>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new GetDriverCodeNewVersionRespone();
            return RetObj;
        }
        /// <summary>
        /// Middle step of the driver chain: the drivers of one type. The returned object is never
        /// null, but its list can be null after a reply without one.
        /// </summary>
        public static GetDriverListByDriverTypeIDRespon GetDriverCodeList(AccountInfo AccountInfoTmp, GetDriverCodeTypeRespone GetDriverCodeTypeResponeTmp)
        {
            GetDriverListByDriverTypeIDRespon RetObj = new GetDriverListByDriverTypeIDRespon();
            GetDriverListByDriverTypeID ParamObj = new GetDriverListByDriverTypeID();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.driverTypeId = GetDriverCodeTypeResponeTmp.driverTypeId;
            ParamObj.pageNo = 1;
            ParamObj.pageSize = int.MaxValue;
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDriverCodeListFormType, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<GetDriverListByDriverTypeIDRespon>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new GetDriverListByDriverTypeIDRespon();
            return RetObj;
        }
        /// <summary>
        /// 按产品型号、CPU 与协议类型获取云端固件列表 (strGetFirewareList)
        /// </summary>
        public static List<GetFireWareTypeListRespone> GetFireWareTypeListFunction(AccountInfo AccountInfoTmp, string productType, string cpu, string protocolType)
        {
            List<GetFireWareTypeListRespone> RetObj = new List<GetFireWareTypeListRespone>();
            // The three filters are sent as given, and none of them is checked for null or blank.
            GetFireWareTypeListStruct ParamObj = new GetFireWareTypeListStruct();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.productType = productType;
            ParamObj.cpu = cpu;
            ParamObj.protocolType = protocolType;
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetFirewareList, strParam, true, AccountInfoTmp);
            // The reply is parsed as a list of firmware files, and any failure leaves the empty
            // list created above.
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<List<GetFireWareTypeListRespone>>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new List<GetFireWareTypeListRespone>();
            return RetObj;
        }
        /// <summary>
        /// Request of GetFireWareTypeListFunction, carrying its three filters.
        /// </summary>
        [Serializable]
        public class GetFireWareTypeListStruct : SignAutograph
        {
            public string productType { set; get; }
            public string cpu { set; get; }
            public string protocolType { set; get; }
        }
        /// <summary>
        /// One firmware file with its version, checksum and download URL.
        /// </summary>
        [Serializable]
        public class GetFireWareTypeListRespone
        {
            public string distributedMark { set; get; }
            public string firmwareVersion { set; get; }
            public string md5 { set; get; }
            public string encryptionFileUrl { set; get; }
        }
        /// <summary>
        /// First step of the driver chain. It returns the driver types, or an empty list on
        /// failure.
        /// </summary>
        public static List<GetDriverCodeTypeRespone> GetDriverCodeTypeList(AccountInfo AccountInfoTmp)
        {
            List<GetDriverCodeTypeRespone> RetObj = new List<GetDriverCodeTypeRespone>();
            // A bare SignAutograph is sent because this request needs no member besides the
            // signing fields.
            SignAutograph ParamObj = new SignAutograph();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetDriverCodeType, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<List<GetDriverCodeTypeRespone>>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new List<GetDriverCodeTypeRespone>();
            return RetObj;
        }

        /// <summary>
        /// 获取新版商品列表
        /// </summary>
        public static List<GetProductCategoryListRespone> GetProductCategoryList(AccountInfo AccountInfoTmp, string parentCode)
        {
            List<GetProductCategoryListRespone> RetObj = new List<GetProductCategoryListRespone>();
            GetProductCategoryListStruct ParamObj = new GetProductCategoryListStruct();
            // categoryType is fixed at 1, and parentCode limits the result to the children of that
            // code.
            ParamObj.categoryType = 1;
            ParamObj.parentCode = parentCode;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetProductCategoryList, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
                RetObj = JsonConvert.DeserializeObject<List<GetProductCategoryListRespone>>(JsonConvert.SerializeObject(rm_item.data));
            if (RetObj == null)
                RetObj = new List<GetProductCategoryListRespone>();
            return RetObj;
        }

        /// <summary>
        /// Stores the returned broker URL, client id and credentials in the shared
        /// CsConst.CurrentRemoteGateway. Returns the cloud code, with 0 meaning success.
        /// </summary>
        public static int GetMQTTConnectInfo(AccountInfo AccountInfoTmp)
        {
            GetMQTTConnectStruct ParamObj = new GetMQTTConnectStruct();
            // homeType and attachClientId are fixed, so every account asks with the same two
            // values.
            ParamObj.homeType = "BUSPRO";
            ParamObj.attachClientId = "test";
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetGatewayMqttInfo, strParam, true, AccountInfoTmp);
            if (rm_item.code == 0 && rm_item.data != null && rm_item.data.ToString() != "{}")
            {
                GetMQTTConnectResponeStruct mGetMQTTConnectResponeStruct = JsonConvert.DeserializeObject<GetMQTTConnectResponeStruct>(JsonConvert.SerializeObject(rm_item.data));
                if (mGetMQTTConnectResponeStruct != null)
                {
                    // The four values overwrite the shared gateway fields only when the reply
                    // parses. A failed call leaves the earlier values in place.
                    CsConst.CurrentRemoteGateway.clientId = mGetMQTTConnectResponeStruct.clientId;
                    CsConst.CurrentRemoteGateway.url = mGetMQTTConnectResponeStruct.url;
                    CsConst.CurrentRemoteGateway.userName = mGetMQTTConnectResponeStruct.userName;
                    CsConst.CurrentRemoteGateway.passWord = mGetMQTTConnectResponeStruct.passWord;
                }
            }
            // A nonzero code is returned even though nothing was stored, so callers must check it
            // before using CsConst.CurrentRemoteGateway.
            return rm_item.code;
        }

        /// <summary>
        /// Reads an existing device secret, while ApplyDeviceSecretFunction asks the cloud to issue
        /// one. Both strip dots and commas and upper-case the MAC, so "ab.cd,ef" is sent as
        /// "ABCDEF". Both sign with their own app key and secret and pass false as the third
        /// argument, unlike the other calls here. Both return "" on failure.
        /// </summary>
        public static string GetDeviceSecretFunction(string mac, AccountInfo AccountInfoTmp)
        {
            ApplyDeviceSecretStruct ParamObj = new ApplyDeviceSecretStruct();
            ParamObj.mac = mac.Replace(".", "").Replace(",", "").ToUpper();
            ParamObj.appKey = "<DEBUG_APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "<SIGN_SECRET>");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strCheckDeviceSecurityKey, strParam, false, AccountInfoTmp);
            // Unlike ApplyDeviceSecretFunction, this call also requires non-null data before it
            // parses.
            if (rm_item != null && rm_item.code == 0 && rm_item.data != null)
            {
                ApplyDeviceSecretStructRespone mApplyDeviceSecretStructRespone = JsonConvert.DeserializeObject<ApplyDeviceSecretStructRespone>(JsonConvert.SerializeObject(rm_item.data));
                return mApplyDeviceSecretStructRespone.deviceSecret;
            }
            else
                return "";
        }

        public static string ApplyDeviceSecretFunction(string mac, string spk, AccountInfo AccountInfoTmp)
        {
            ApplyDeviceSecretStruct ParamObj = new ApplyDeviceSecretStruct();
            // supplier is fixed, and spk is the caller's value. Both are sent along with the
            // normalized MAC.
            ParamObj.supplier = "RENVETO";
            ParamObj.mac = mac.Replace(".", "").Replace(",", "").ToUpper();
            ParamObj.appKey = "<DEBUG_APP_KEY>";
            ParamObj.spk = spk;
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "<SIGN_SECRET>");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetKeyByMacFromCloud, strParam, false, AccountInfoTmp);
            // Only the code is checked here, not the data.
            if (rm_item != null && rm_item.code == 0)
            {
                ApplyDeviceSecretStructRespone mApplyDeviceSecretStructRespone = JsonConvert.DeserializeObject<ApplyDeviceSecretStructRespone>(JsonConvert.SerializeObject(rm_item.data));
                return mApplyDeviceSecretStructRespone.deviceSecret;
            }
            else
                return "";
        }

        /// <summary>
        /// Creates a company project on the cloud from a local one. On success it writes the
        /// generated communityCode and the new communityId back onto the local project. Returns the
        /// cloud code, or 3 when there was no reply.
        /// </summary>
        public static int AddNewCompanyProject(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            AddNewCompanyProjectStruct ParamObj = new AddNewCompanyProjectStruct();
            // Picks the one-letter prefix of the new communityCode from the project type. An
            // unrecognised type keeps the default "R".
            string str = "R";//R 代表Home 住宅，E 代表Real Estateeskate 商业住宅，P 代表 Public Building 商业地产，H 代表 Hotel 酒店。
            if (ProjectStructTmp.projectType == "Home")
                str = "R";
            else if (ProjectStructTmp.projectType == "RealEstate")
                str = "E";
            else if (ProjectStructTmp.projectType == "PublicBuilding")
                str = "P";
            else if (ProjectStructTmp.projectType == "Hotel")
                str = "H";
            // The code is the type letter followed by the 13-digit value from
            // ConvertDateTimeLong13, for example "H" plus 13 digits. Two projects created in the
            // same tick would get the same code.
            str += CommonFunction.ConvertDateTimeLong13().ToString();
            ParamObj.communityCode = str;
            ParamObj.communityName = ProjectStructTmp.communityName;
            ParamObj.companyId = AccountInfoTmp.companyId;
            ParamObj.address = ProjectStructTmp.address;
            ParamObj.debugEndDate = ProjectStructTmp.debugEndDate;
            ParamObj.debugStartDate = ProjectStructTmp.debugStartDate;
            ParamObj.projectType = ProjectStructTmp.projectType;
            // protocolType is upper-cased, so a null protocolType throws before any request is
            // made.
            ParamObj.protocolType = ProjectStructTmp.protocolType.ToUpper();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            // The sign is taken before location is filled in. Moving these lines changes which
            // object state GetLoginSign sees when it builds the sign.
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            ParamObj.location = new CompanyProjectLocationForUpload();
            // The source location must not be null. Each of its members is copied one by one into
            // a new upload object.
            ParamObj.location.nationCode = ProjectStructTmp.location.nationCode;
            ParamObj.location.nationName = ProjectStructTmp.location.nationName;
            ParamObj.location.provinceCode = ProjectStructTmp.location.provinceCode;
            ParamObj.location.provinceName = ProjectStructTmp.location.provinceName;
            ParamObj.location.cityCode = ProjectStructTmp.location.cityCode;
            ParamObj.location.cityName = ProjectStructTmp.location.cityName;
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddNewCompanyProject, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                // The local project keeps the generated code on success. Later lookups by
                // communityCode depend on it.
                ProjectStructTmp.communityCode = ParamObj.communityCode;
                // If the response message is numeric, it is used as the new communityId. Otherwise
                // the id is found by listing the company's projects and matching communityCode.
                if (rm_item.message != null && rm_item.message != "" && ControlCommonFunction.IsNumeric(rm_item.message))
                    ProjectStructTmp.communityId = Convert.ToInt64(rm_item.message);
                else
                    GetCompanyALLProjectList(ParamObj.projectType, ProjectStructTmp, AccountInfoTmp);
                return rm_item.code;
            }
            else
                return rm_item != null ? rm_item.code : 3;
        }
        /// <summary>
        /// Walks every page of the company's projects of the given type. It writes the id of the
        /// page item whose communityCode matches into ProjectStructTmp, and appends all items to
        /// list when one is given. Both arguments may be null. The loop stops on a failed request,
        /// an empty page, or the last page.
        /// </summary>
        public static void GetCompanyALLProjectList(string projectType, CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp, List<CompanyProject> list = null)
        {

            // The page counter is a byte, so paging cannot go past page 255.
            byte pageNoTmp = 1;
            while (true)
            {
                // A fresh request is built and signed on every page, so each page gets its own
                // timestamp and sign.
                GetALLCompanyProjectList ParamObj = new GetALLCompanyProjectList();
                ParamObj.pageSize = int.MaxValue;
                ParamObj.pageNo = pageNoTmp;
                ParamObj.projectType = projectType;
                ParamObj.companyId = AccountInfoTmp.companyId;
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");

                string strParam = JsonConvert.SerializeObject(ParamObj);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetCompanyAllProjectList, strParam, true, AccountInfoTmp);
                if (rm_item == null || rm_item.code != 0)
                    break;

                // The page's data is parsed into the reply type. A missing or empty list ends the
                // loop.
                GetCompanyProjectRespone rep = JsonConvert.DeserializeObject<GetCompanyProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep == null || rep.list == null || rep.list.Count <= 0)
                    break;
                rep.list.ForEach(t =>
                {
                    if (ProjectStructTmp != null)
                    {
                        // The loop over items does not stop at a match, so if several items share
                        // the code, the last one's id is kept.
                        if (t.communityCode == ProjectStructTmp.communityCode)
                        {
                            ProjectStructTmp.communityId = t.communityId;
                        }
                    }
                    // Every item of every page is appended, whether or not it matched the code.
                    if (list != null)
                        list.Add(t);
                });
                // A server totalPage of 0 or 1 ends the loop after the first page.
                if (rep.totalPage <= 1 || pageNoTmp >= rep.totalPage)
                    break;
                pageNoTmp++;
            }



        }

        /// <summary>
        /// Fetches every page of the latest firmware versions for category "133" and replaces
        /// CsConst.FirmwareVersionList. The cached list is left untouched when the first request
        /// fails. If a later page fails, the pages fetched so far still replace it.
        /// </summary>
        public static void GetAllFirmwareVersionList(AccountInfo AccountInfoTmp)
        {
            byte pageNoTmp = 1;
            bool isNetRequestSuccess = false;
            List<GetFirmwareVersionListItem> list = new List<GetFirmwareVersionListItem>();
            // One request object is reused across pages. Only pageNo, timestamp and sign change
            // between requests.
            GetFirmwareVersionListStruct ParamObj = new GetFirmwareVersionListStruct();         
            while (true)
            {
                ParamObj.categoryFirstCode = "133";
                ParamObj.pageSize = int.MaxValue;
                ParamObj.pageNo = pageNoTmp;
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
                // Null members such as the optional startTime and endTime are left out of the JSON
                // instead of being sent as null.
                jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                // Indented only adds whitespace. With NullValueHandling.Ignore, members that are
                // null are left out of the JSON.
                string strParam = JsonConvert.SerializeObject(ParamObj, Newtonsoft.Json.Formatting.Indented, jsonSerializerSettings);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetSpecialFirmwareHighVersionList, strParam, true, AccountInfoTmp);
                if (rm_item == null || rm_item.code != 0)
                    break;

                // Set after any successful response, so even an empty first page clears the cached
                // list.
                isNetRequestSuccess = true;

                GetFirmwareVersionListRespone rep = JsonConvert.DeserializeObject<GetFirmwareVersionListRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep == null || rep.list == null || rep.list.Count <= 0)
                    break;
                list.AddRange(rep.list);
                if (rep.totalPage <= 1 || pageNoTmp >= rep.totalPage)
                    break;
                pageNoTmp++;
                // The previous page's sign is cleared before the loop signs the object again. A
                // stale sign must not be present when GetLoginSign runs on the next page's state.
                ParamObj.sign = null;

            }
            if (isNetRequestSuccess)
            {
                // Clear followed by AddRange replaces the contents of the shared list in place, so
                // code that holds the same list object sees the new versions.
                CsConst.FirmwareVersionList.Clear();
                CsConst.FirmwareVersionList.AddRange(list);
            }



        }

        /// <summary>
        /// Pages through firmware for one category and keeps only items with a non-blank
        /// thirdBrandName. Nothing is collected when list is null.
        /// </summary>
        public static void GetAllFirmwareList(string categoryCode, AccountInfo AccountInfoTmp, List<GetFirmwareListItem> list = null)
        {

            byte pageNoTmp = 1;
            while (true)
            {
                // A new request is built and signed for each page.
                GetFirmwareListStruct ParamObj = new GetFirmwareListStruct();
                ParamObj.pageSize = int.MaxValue;
                ParamObj.pageNo = pageNoTmp;
                ParamObj.categoryCode = categoryCode;
                ParamObj.protocolType = "BUSPRO";
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");

                string strParam = JsonConvert.SerializeObject(ParamObj);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetFirmwareList, strParam, true, AccountInfoTmp);
                if (rm_item == null || rm_item.code != 0)
                    break;

                GetFirmwareListRespone rep = JsonConvert.DeserializeObject<GetFirmwareListRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep == null || rep.list == null || rep.list.Count <= 0)
                    break;
                rep.list.ForEach(t =>
                {
                    // Items whose thirdBrandName is null, empty or whitespace are skipped.
                    if (list != null && !string.IsNullOrWhiteSpace(t.thirdBrandName))
                        list.Add(t);
                });
                if (rep.totalPage <= 1 || pageNoTmp >= rep.totalPage)
                    break;
                pageNoTmp++;
            }
        }

        /// <summary>
        /// Single-page refresh of the delivery state of local company projects. A local project
        /// matches a cloud item by communityCode or communityId. Only a change to "Delivered" is
        /// copied, and it also bumps the modify time. Other statuses never overwrite the local
        /// value.
        /// </summary>
        public static void CheckCompanyProjectDebugStatus(string projectType, AccountInfo AccountInfoTmp)
        {
            // Only page 1 is requested, so projects on any later page are not checked.
            GetALLCompanyProjectList ParamObj = new GetALLCompanyProjectList();
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.projectType = projectType;
            ParamObj.companyId = AccountInfoTmp.companyId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");

            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetCompanyAllProjectList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                GetCompanyProjectRespone rep = JsonConvert.DeserializeObject<GetCompanyProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep != null && rep.list != null && rep.list.Count > 0)
                {
                    rep.list.ForEach(t =>
                    {
                        foreach (CompanyProject Item in CsConst.myCompanyProject)
                        {
                            if (Item.communityCode == t.communityCode || Item.communityId == t.communityId)
                            {
                                if (t.debugStatus == "Delivered" && Item.debugStatus != t.debugStatus)
                                {
                                    Item.debugStatus = t.debugStatus;
                                    // SetLastModifyTime runs only when the status actually changes
                                    // to "Delivered", so an unchanged project keeps its modify
                                    // time.
                                    Item.SetLastModifyTime();
                                }
                                // Only the first matching local project is examined for each cloud
                                // item.
                                break;
                            }
                        }


                    });
                }
            }
        }

        /// <summary>
        /// Creates one house under the company project. houseId is set only when the response data
        /// is a number. The cloud code is returned either way, so callers must check it.
        /// </summary>
        public static int AddNewHouseFunction(CompanyProject ProjectStructTmp, ProjectStruct project, AccountInfo AccountInfoTmp)
        {

            AddNewHouseStruct ParamObj = new AddNewHouseStruct();
            // communityCode comes from the company project, and the building, unit, floor and
            // house numbers come from the local house entry.
            ParamObj.communityCode = ProjectStructTmp.communityCode;
            ParamObj.buildNo = project.buildNo;
            ParamObj.unitNo = project.unitNo;
            ParamObj.floorNo = project.floorNo;
            ParamObj.houseNo = project.houseNo;
            ParamObj.houseName = project.ProjectName;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");

            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddNewHouse, strParam, true, AccountInfoTmp);
            // rm_item is dereferenced without a null check here, unlike most other calls in this
            // class.
            if (rm_item.data != null && ControlCommonFunction.IsNumeric(rm_item.data.ToString()))
            {
                // The new id is written straight onto the local house, which links it to the cloud
                // house for later calls that send houseId.
                project.houseId = Convert.ToInt64(rm_item.data.ToString());
            }
            return rm_item.code;
        }
        /// <summary>
        /// Pushes the name, address, protocol and location of an existing project, found on the
        /// cloud by communityId. Returns the cloud code and changes nothing locally.
        /// </summary>
        public static int SetCompanyProjectInfo(CompanyProject CompanyProjectTmp, AccountInfo AccountInfoTmp)
        {

            UpdateCompanyProjectHouseId ParamObj = new UpdateCompanyProjectHouseId();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.address = CompanyProjectTmp.address;
            ParamObj.communityId = CompanyProjectTmp.communityId;
            ParamObj.communityName = CompanyProjectTmp.communityName;
            // ToUpper throws on a null protocolType before any request is made.
            ParamObj.protocolType = CompanyProjectTmp.protocolType.ToUpper();
            // The sign is taken before location is filled in, the same order as in
            // AddNewCompanyProject.
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            ParamObj.location = new CompanyProjectLocationForUpload();
            ParamObj.location.nationCode = CompanyProjectTmp.location.nationCode;
            ParamObj.location.nationName = CompanyProjectTmp.location.nationName;
            ParamObj.location.provinceCode = CompanyProjectTmp.location.provinceCode;
            ParamObj.location.provinceName = CompanyProjectTmp.location.provinceName;
            ParamObj.location.cityCode = CompanyProjectTmp.location.cityCode;
            ParamObj.location.cityName = CompanyProjectTmp.location.cityName;
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUpdateCompanyProjectInfo, strParam, true, AccountInfoTmp);
            return rm_item.code;
        }

        /// <summary>
        /// Assigns the logged-in account, not another user, as the debug user of the whole project.
        /// </summary>
        public static int AllocationCompanyProjectUserIdFunction(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {

            AllocationCompanyProjectUserId ParamObj = new AllocationCompanyProjectUserId();
            ParamObj.communityCode = ProjectStructTmp.communityCode;
            ParamObj.debugUserId = AccountInfoTmp.userId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAllocationCompanyProjectUserId, strParam, true, AccountInfoTmp);
            return rm_item.code;

        }

        /// <summary>
        /// Removes the debug user from one house. Returns the cloud code and leaves the local house
        /// unchanged.
        /// </summary>
        public static int DeleteDebugUser(ProjectStruct ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            DeleteDebugUserId ParamObj = new DeleteDebugUserId();
            ParamObj.houseId = ProjectStructTmp.houseId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.communityCode = ProjectStructTmp.ProjectcommunityCode;
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDeleteDebugUser, strParam, true, AccountInfoTmp);
            return rm_item.code;
        }
        /// <summary>
        /// Assigns UserId to one house by its houseId. A house whose id is still 0 is sent as 0.
        /// Returns the cloud code and changes nothing locally.
        /// </summary>
        public static int AllocationUserFuncion(ProjectStruct ProjectStructTmp, long UserId, AccountInfo AccountInfoTmp)
        {

            AllocationUserId ParamObj = new AllocationUserId();
            ParamObj.houseId = ProjectStructTmp.houseId;
            ParamObj.userId = UserId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAllocationUser, strParam, true, AccountInfoTmp);
            return rm_item.code;

        }
        /// <summary>
        /// finalDebugTime is written back locally only after the cloud accepts it, so a failed call
        /// leaves the local value unchanged.
        /// </summary>
        public static bool UpdateCompanyProjectDebugStatusFucntion(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp, long finalDebugTime)
        {
            UpdateCompanyProject ParamObj = new UpdateCompanyProject();
            ParamObj.communityId = ProjectStructTmp.communityId;
            ParamObj.finalDebugTime = finalDebugTime;
            // configUrl is sent together with the debug time, so the cloud also receives the
            // project's current config URL.
            ParamObj.configUrl = ProjectStructTmp.configUrl;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUpdateCompanyProject, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                ProjectStructTmp.finalDebugTime = finalDebugTime;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Sends the house's current configUrl. Returns the cloud code and changes nothing locally.
        /// </summary>
        public static int UpdateProjectConfigUrlFucntion(ProjectStruct ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            UpdateProjectconfigUrl ParamObj = new UpdateProjectconfigUrl();
            ParamObj.houseId = ProjectStructTmp.houseId;
            ParamObj.configUrl = ProjectStructTmp.configUrl;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUpdateHouseProject, strParam, true, AccountInfoTmp);
            return rm_item.code;
        }
        /// <summary>
        /// Local debugStatus and debugTime change only after a successful response, which keeps
        /// local and cloud state in step.
        /// </summary>
        public static bool UpdateProjectDebugStatusFucntion(ProjectStruct ProjectStructTmp, AccountInfo AccountInfoTmp, int debugStatus, long debugTime)
        {
            UpdateProjectDebugStatus ParamObj = new UpdateProjectDebugStatus();
            ParamObj.houseId = ProjectStructTmp.houseId;
            ParamObj.debugStatus = debugStatus;
            ParamObj.debugTime = debugTime;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUpdateHouseProject, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                ProjectStructTmp.debugStatus = debugStatus;
                ProjectStructTmp.debugTime = debugTime;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Reads the first config of the template. It always records its id in templateConfigId.
        /// When isUpdateUrl is true and the URL has changed, it replaces configUrl, and for cloud
        /// template projects it also deletes the locally saved file. That makes the next open use
        /// the new config instead of a stale copy. It returns false when the call fails or the
        /// template has no config.
        /// </summary>
        public static bool GetTemplateUrlFunction(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp, bool isUpdateUrl = true)
        {
            TemplateID ParamObj = new TemplateID();
            // The lookup is keyed by the project's templateId, so that id must already be set.
            ParamObj.templateId = ProjectStructTmp.templateId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetTemplateUrl, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                List<GetTemplateUrlRespone> rep = JsonConvert.DeserializeObject<List<GetTemplateUrlRespone>>(JsonConvert.SerializeObject(rm_item.data));
                if (rep != null && rep.Count > 0)
                {
                    // Only rep[0] is used. Any further configs of the same template are ignored.
                    ProjectStructTmp.templateConfigId = rep[0].id;
                    if (isUpdateUrl && ProjectStructTmp.configUrl != rep[0].imageContent)
                    {
                        ProjectStructTmp.configUrl = rep[0].imageContent;
                        // Only cloud template projects lose their saved file. Other project kinds
                        // keep it even though their configUrl changed.
                        if (File.Exists(ProjectStructTmp.ProjectSavePath) && (ProjectStructTmp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate || ProjectStructTmp.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundSharedTemplate))
                            File.Delete(ProjectStructTmp.ProjectSavePath);
                    }
                    return true;

                }
            }
            return false;


        }
        /// <summary>
        /// Adds a config to the project's template, with the project name as the config name and
        /// configUrl as the content. templateConfigId is not taken from the reply, so
        /// GetTemplateUrlFunction must run to learn it.
        /// </summary>
        public static bool AddTemplateUrlFunction(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            AddTemplateUrl ParamObj = new AddTemplateUrl();
            ParamObj.templateId = ProjectStructTmp.templateId;
            ParamObj.configName = ProjectStructTmp.communityName;
            ParamObj.imageContent = ProjectStructTmp.configUrl;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddTemplateUrl, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes the stored config. Nothing local is cleared, and templateConfigId keeps its old
        /// value.
        /// </summary>
        public static bool DeleteTemplateUrlFunction(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            DelteTemplateUrl ParamObj = new DelteTemplateUrl();
            ParamObj.templateConfigId = ProjectStructTmp.templateConfigId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDeleteTemplateUrl, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Rewrites the stored config with the project's current name and configUrl. Returns
        /// whether the code was 0.
        /// </summary>
        public static bool ModifyTemplateUrlFunction(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            ModifyTemplateUrl ParamObj = new ModifyTemplateUrl();
            ParamObj.templateConfigId = ProjectStructTmp.templateConfigId;
            ParamObj.configName = ProjectStructTmp.communityName;
            ParamObj.imageContent = ProjectStructTmp.configUrl;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strModifyTemplateUrl, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Deletes the whole template on the cloud. The local project is left in
        /// CsConst.myCompanyProject.
        /// </summary>
        public static bool DeleTemplate(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            DeleteTemplate ParamObj = new DeleteTemplate();
            ParamObj.templateId = ProjectStructTmp.templateId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDeleteTemplate, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Creates a private template named after the project. If another of this user's personal
        /// templates already has that name, a "(n)" suffix is added, counting from 1 until the name
        /// is unused. For example, with "Villa" and "Villa(1)" taken, the name becomes "Villa(2)".
        /// The project itself is excluded from the check so that it does not collide with its own
        /// name.
        /// </summary>
        public static bool AddAccountNewTemplate(CompanyProject ProjectStructTmp, AccountInfo AccountInfoTmp)
        {
            AddNewTemplate ParamObj = new AddNewTemplate();
            ParamObj.sourcePlatform = "buspro";
            // Only this user's other personal templates count. Shared templates or other users'
            // names never force a suffix.
            if (CsConst.myCompanyProject.Where(p => p.CompanyProjectGuid != ProjectStructTmp.CompanyProjectGuid && p.communityName == ProjectStructTmp.communityName && p.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate && p.userId == AccountInfoTmp.userId).Count() > 0)
            {
                string strname = ProjectStructTmp.communityName;
                int iTmp = 1;
                while (true)
                {
                    // The suffix is rebuilt from the base name on each try, so names do not nest,
                    // as in "Villa(1)(2)".
                    strname = ProjectStructTmp.communityName + "(" + iTmp + ")";
                    if (CsConst.myCompanyProject.Where(p => p.CompanyProjectGuid != ProjectStructTmp.CompanyProjectGuid && p.communityName == strname && p.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate && p.userId == AccountInfoTmp.userId).Count() <= 0)
                        break;
                    iTmp++;
                }
                ParamObj.templateName = strname;
            }
            else
            {
                ParamObj.templateName = ProjectStructTmp.communityName;
            }
            ParamObj.templateVisiable = "PrivateTemplate";
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddNewTemplate, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                // On success the project becomes a personal template. templateId is taken from the
                // response data when present, and Convert.ToInt64 throws if that data is not
                // numeric.
                ProjectStructTmp.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CloundPersonalTemplate;
                if (rm_item.data != null && rm_item.data.ToString() != "{}")
                    ProjectStructTmp.templateId = Convert.ToInt64(rm_item.data);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Merges the houses assigned to this account into the company project, page by page. Home
        /// and PublicBuilding projects hold a single house, so an unmatched cloud house is written
        /// into the first entry, which is created if needed. RealEstate houses match on building,
        /// unit, floor and house number, and Hotel houses match on floor and house number. When
        /// nothing matches, a new empty entry is added.
        /// </summary>
        public static void GetAccountClounProject(AccountInfo AccountInfoTmp, CompanyProject CompanyProjectTmp)
        {
            byte pageNoTmp = 1;
            List<long> HouseIdList = new List<long>();
            while (true)
            {
                // A new request is built and signed for each page.
                GetCloundProjectStruct ParamObj = new GetCloundProjectStruct();
                ParamObj.pageSize = int.MaxValue;
                ParamObj.pageNo = pageNoTmp;
                ParamObj.communityCode = CompanyProjectTmp.communityCode;
                ParamObj.debugUserId = AccountInfoTmp.userId;
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
                string strParam = JsonConvert.SerializeObject(ParamObj);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetAccountCloundDebugProject, strParam, true, AccountInfoTmp);
                // Returns, not breaks, on failure or empty data. This skips the pruning step
                // below, so a failed request never removes local houses.
                if (rm_item == null || rm_item.code != 0)
                    return;
                if (rm_item.data == null || rm_item.data.ToString() == "{}")
                    return;
                GetCloundProjectRespone rep = JsonConvert.DeserializeObject<GetCloundProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep == null || rep.list == null)
                    return;
                if (rep.list.Count > 0)
                {
                    rep.list.ForEach(t =>
                    {
                        // A house already linked by houseId is refreshed in place, whatever the
                        // project type.
                        if (CompanyProjectTmp.ProjectStructList.Where(p => p.houseId == t.houseId).Count() > 0)
                        {
                            ProjectStruct project = CompanyProjectTmp.ProjectStructList.Where(p => p.houseId == t.houseId).FirstOrDefault();
                            SetProjectStructCloundInfo(CompanyProjectTmp, project, t);
                        }
                        else
                        {
                            if (CompanyProjectTmp.projectType == "Home" || CompanyProjectTmp.projectType == "PublicBuilding")
                            {
                                // Home and PublicBuilding overwrite entry 0 even when it is linked
                                // to another house. With several cloud houses, the last unmatched
                                // one processed ends up there.
                                if (CompanyProjectTmp.ProjectStructList.Count > 0)
                                {
                                    ProjectStruct project1 = CompanyProjectTmp.ProjectStructList[0];
                                    SetProjectStructCloundInfo(CompanyProjectTmp, project1, t);
                                }
                                else
                                {
                                    // The list was empty, so the entry added here becomes index 0.
                                    CommonFunction.AddEmptyProject(CompanyProjectTmp);
                                    ProjectStruct project1 = CompanyProjectTmp.ProjectStructList[0];
                                    SetProjectStructCloundInfo(CompanyProjectTmp, project1, t);
                                }
                            }
                            else
                            {
                                ProjectStruct project1 = null;

                                // A missing building, unit or floor number, or one whose text
                                // contains "null", is treated as "1". SetProjectStructCloundInfo
                                // applies the same rule, so matching and storing agree.
                                string buildNo = "1", unitNo = "1", floorNo = "1";
                                if (t.buildNum != null && !t.buildNum.Contains("null"))
                                    buildNo = t.buildNum;
                                if (t.unitNum != null && !t.unitNum.Contains("null"))
                                    unitNo = t.unitNum;
                                if (t.floorNum != null && !t.floorNum.Contains("null"))
                                    floorNo = t.floorNum;
                                if (CompanyProjectTmp.projectType == "RealEstate")
                                {
                                    // RealEstate compares building, unit, floor and house numbers,
                                    // and Hotel compares only floor and house. Any other type
                                    // finds no match and gets a new entry.
                                    if (CompanyProjectTmp.ProjectStructList.Where(p => p.buildNo == buildNo && p.unitNo == unitNo && p.floorNo == floorNo && p.houseNo == t.houseNo).Count() > 0)
                                        project1 = CompanyProjectTmp.ProjectStructList.Where(p => p.buildNo == buildNo && p.unitNo == unitNo && p.floorNo == floorNo && p.houseNo == t.houseNo).FirstOrDefault();
                                }
                                else if (CompanyProjectTmp.projectType == "Hotel")
                                {
                                    if (CompanyProjectTmp.ProjectStructList.Where(p => p.floorNo == floorNo && p.houseNo == t.houseNo).Count() > 0)
                                        project1 = CompanyProjectTmp.ProjectStructList.Where(p => p.floorNo == floorNo && p.houseNo == t.houseNo).FirstOrDefault();
                                }

                                if (project1 == null)
                                    project1 = CommonFunction.AddEmptyProject(CompanyProjectTmp);
                                SetProjectStructCloundInfo(CompanyProjectTmp, project1, t);
                            }
                        }
                    });
                }
                // A single-house project always ends with at least one entry, even when the cloud
                // returned none.
                if (CompanyProjectTmp.projectType == "Home" || CompanyProjectTmp.projectType == "PublicBuilding")
                {
                    if (CompanyProjectTmp.ProjectStructList.Count <= 0)
                        CommonFunction.AddEmptyProject(CompanyProjectTmp);
                }
                else
                {
                    // Collects every house id the cloud returned. Only multi-house types use the
                    // list, in the pruning below.
                    HouseIdList.AddRange(rep.list.Select(p => p.houseId));
                }
                if (rep.totalPage <= 1 || pageNoTmp >= rep.totalPage)
                    break;
                pageNoTmp++;
            }
            // Removes local cloud houses that have an id but were not returned on any page.
            // Local-only houses, and houses with id 0, are kept.
            if (CompanyProjectTmp.projectType == "RealEstate" || CompanyProjectTmp.projectType == "Hotel")
            {
                // ToList copies the matches before the removal loop, so removing entries does not
                // disturb the query.
                List<ProjectStruct>  ar = CompanyProjectTmp.ProjectStructList.Where(p => p.houseId != 0 && p.myProjectTypeEnum == ProjectCommon.ProjectTypeEnum.Clound && !HouseIdList.Contains(p.houseId)).ToList();

                foreach (ProjectStruct li in ar)
                {
                    CompanyProjectTmp.ProjectStructList.Remove(li);
                }
            }

        }

        /// <summary>
        /// Same paging as GetAccountClounProject but without the per-account filter. It never adds
        /// or removes entries and only fills local entries whose houseId is still 0, so houses
        /// already linked are not reassigned. Every returned house is also appended to houseList
        /// when one is given.
        /// </summary>
        public static void GetCompanyProjectAllHouseFunction(AccountInfo AccountInfoTmp, CompanyProject CompanyProjectTmp, List<CloundProjectStruct> houseList = null)
        {
            byte pageNoTmp = 1;
            while (true)
            {
                GetCompanyProjectAllHouse ParamObj = new GetCompanyProjectAllHouse();
                ParamObj.pageSize = int.MaxValue;
                ParamObj.pageNo = pageNoTmp;
                ParamObj.communityCode = CompanyProjectTmp.communityCode;
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
                string strParam = JsonConvert.SerializeObject(ParamObj);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetAccountCloundDebugProject, strParam, true, AccountInfoTmp);
                if (rm_item == null || rm_item.code != 0)
                    break;
                if (rm_item.data == null || rm_item.data.ToString() == "{}")
                    break;
                GetCloundProjectRespone rep = JsonConvert.DeserializeObject<GetCloundProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep == null || rep.list == null)
                    break;
                if (rep.list.Count > 0)
                {
                    rep.list.ForEach(t =>
                    {
                        // houseList receives every returned house, linked or not, before any
                        // matching.
                        if (houseList != null)
                            houseList.Add(t);
                        if (CompanyProjectTmp.ProjectStructList.Where(p => p.houseId == t.houseId).Count() > 0)
                        {
                            ProjectStruct project = CompanyProjectTmp.ProjectStructList.Where(p => p.houseId == t.houseId).FirstOrDefault();
                            SetProjectStructCloundInfo(CompanyProjectTmp, project, t);
                        }
                        else
                        {
                            if (CompanyProjectTmp.projectType == "Home" || CompanyProjectTmp.projectType == "PublicBuilding")
                            {
                                if (CompanyProjectTmp.ProjectStructList.Count > 0)
                                {
                                    ProjectStruct project1 = CompanyProjectTmp.ProjectStructList[0];
                                    // Entry 0 is filled only while it has no house id, so a Home
                                    // project stays with the first house it was linked to.
                                    if (project1.houseId == 0)
                                        SetProjectStructCloundInfo(CompanyProjectTmp, project1, t);
                                }
                            }
                            else
                            {
                                ProjectStruct project1 = null;

                                string buildNo = "1", unitNo = "1", floorNo = "1";
                                if (t.buildNum != null && !t.buildNum.Contains("null"))
                                    buildNo = t.buildNum;
                                if (t.unitNum != null && !t.unitNum.Contains("null"))
                                    unitNo = t.unitNum;
                                if (t.floorNum != null && !t.floorNum.Contains("null"))
                                    floorNo = t.floorNum;
                                if (CompanyProjectTmp.projectType == "RealEstate")
                                {
                                    if (CompanyProjectTmp.ProjectStructList.Where(p => p.buildNo == buildNo && p.unitNo == unitNo && p.floorNo == floorNo && p.houseNo == t.houseNo).Count() > 0)
                                        project1 = CompanyProjectTmp.ProjectStructList.Where(p => p.buildNo == buildNo && p.unitNo == unitNo && p.floorNo == floorNo && p.houseNo == t.houseNo).FirstOrDefault();
                                }
                                else if (CompanyProjectTmp.projectType == "Hotel")
                                {
                                    if (CompanyProjectTmp.ProjectStructList.Where(p => p.floorNo == floorNo && p.houseNo == t.houseNo).Count() > 0)
                                        project1 = CompanyProjectTmp.ProjectStructList.Where(p => p.floorNo == floorNo && p.houseNo == t.houseNo).FirstOrDefault();
                                }
                                // No new entry is created when nothing matches. Such houses reach
                                // only houseList.
                                if (project1 != null && project1.houseId == 0)
                                    SetProjectStructCloundInfo(CompanyProjectTmp, project1, t);
                            }
                        }
                    });
                }
                if (rep.totalPage <= 1 || pageNoTmp >= rep.totalPage)
                    break;
                pageNoTmp++;
            }


        }
        /// <summary>
        /// Copies a cloud house into a local entry and marks it as a cloud project. The display
        /// name is overwritten with the house number. userId is copied only for RealEstate and
        /// Hotel, where each house can have its own debug user.
        /// </summary>
        private static void SetProjectStructCloundInfo(CompanyProject CompanyProjectTmp, ProjectStruct ProjectStructTmp, CloundProjectStruct CloundProjectStructTmp)
        {
            // The local entry takes the cloud house id, which links it for the houseId lookups in
            // the paging methods above.
            ProjectStructTmp.houseId = CloundProjectStructTmp.houseId;
            // For example, a buildNum of "null" stores "1", and a buildNum of "3" stores "3".
            if (CloundProjectStructTmp.buildNum == null || CloundProjectStructTmp.buildNum.Contains("null"))
                ProjectStructTmp.buildNo = "1";
            else
                ProjectStructTmp.buildNo = CloundProjectStructTmp.buildNum;

            if (CloundProjectStructTmp.unitNum == null || CloundProjectStructTmp.unitNum.Contains("null"))
                ProjectStructTmp.unitNo = "1";
            else
                ProjectStructTmp.unitNo = CloundProjectStructTmp.unitNum;

            if (CloundProjectStructTmp.floorNum == null || CloundProjectStructTmp.floorNum.Contains("null"))
                ProjectStructTmp.floorNo = "1";
            else
                ProjectStructTmp.floorNo = CloundProjectStructTmp.floorNum;

            // debugStatus and debugTime from the cloud replace the local values unconditionally.
            ProjectStructTmp.debugStatus = CloundProjectStructTmp.debugStatus;
            ProjectStructTmp.myProjectTypeEnum = ProjectCommon.ProjectTypeEnum.Clound;
            ProjectStructTmp.houseNo = CloundProjectStructTmp.houseNo;
            ProjectStructTmp.ProjectName = CloundProjectStructTmp.houseNo;
            ProjectStructTmp.debugTime = CloundProjectStructTmp.debugTime;
            // The cloud configUrl replaces any local value, including when the cloud value is
            // null.
            ProjectStructTmp.configUrl = CloundProjectStructTmp.configUrl;
            if (CompanyProjectTmp.projectType == "RealEstate" || CompanyProjectTmp.projectType == "Hotel")
                ProjectStructTmp.userId = CloundProjectStructTmp.userId;
        }

        /// <summary>
        /// Syncs this user's private templates with the cloud. Local personal templates missing
        /// from the response are removed, and an empty list removes all of them. Returned templates
        /// either update the project with the same templateId, converting its kind if needed, or
        /// are added as new Home projects. A failed call or empty data changes nothing.
        /// </summary>
        public static void GetAccountTemplateList(AccountInfo AccountInfoTmp)
        {
            GetTemplateStruct ParamObj = new GetTemplateStruct();
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.sourcePlatform = "buspro";
            ParamObj.templateVisiable = "PrivateTemplate";
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetTemplate, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null && rm_item.data.ToString() != "{}")
                {
                    GetTemplateListRespone respone = JsonConvert.DeserializeObject<GetTemplateListRespone>(JsonConvert.SerializeObject(rm_item.data));
                    if (respone != null && respone.list != null)
                    {
                        if (respone.list.Count > 0)
                        {
                            // The kept set is every returned templateId. For example, local
                            // personal templates 5 and 7 with a reply listing 7 and 9 remove 5,
                            // refresh 7 and add 9.
                            List<CompanyProject> removeProject = CsConst.myCompanyProject.Where(p => p.userId == AccountInfoTmp.userId && p.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate && !respone.list.Select(t => t.templateId).Contains(p.templateId)).ToList();
                            if (removeProject.Count > 0)
                            {
                                foreach (CompanyProject li in removeProject)
                                {
                                    CsConst.myCompanyProject.Remove(li);
                                }
                            }
                            foreach (var tmp in respone.list)
                            {
                                // The match is by templateId across all local projects, whatever
                                // their current kind.
                                if (CsConst.myCompanyProject.Where(p => p.templateId == tmp.templateId).Count() > 0)
                                {
                                    CompanyProject mproject = CsConst.myCompanyProject.Where(p => p.templateId == tmp.templateId).FirstOrDefault();
                                    if (mproject.myCompanyProjectTypeEnum != CompanyProjectTypeEnum.CloundPersonalTemplate)
                                    {
                                        mproject.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CloundPersonalTemplate;
                                    }
                                    // SetProjectStruct copies the template's userId, and the next
                                    // line replaces it with the signed-in account's userId.
                                    // Swapping the two lines would leave the template's value.
                                    SetProjectStruct(mproject, tmp);
                                    mproject.userId = AccountInfoTmp.userId;
                                    // Each template costs one more request, which fetches its
                                    // config id and URL.
                                    GetTemplateUrlFunction(mproject, AccountInfoTmp);
                                }
                                else
                                {
                                    CompanyProject mCompanyProject = new CompanyProject();
                                    mCompanyProject.CompanyProjectGuid = Guid.NewGuid();
                                    mCompanyProject.isLoadedFileFromLocal = true;
                                    mCompanyProject.templateId = tmp.templateId;
                                    // This userId is replaced by the template's userId inside
                                    // SetProjectStruct, which runs after it.
                                    mCompanyProject.userId = AccountInfoTmp.userId;
                                    mCompanyProject.projectType = "Home";
                                    mCompanyProject.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CloundPersonalTemplate;
                                    SetProjectStruct(mCompanyProject, tmp);
                                    GetTemplateUrlFunction(mCompanyProject, AccountInfoTmp);
                                    // New entries are added after their config lookup, whether or
                                    // not that lookup succeeded.
                                    CsConst.myCompanyProject.Add(mCompanyProject);
                                }
                            }

                        }
                        else
                        {
                            List<CompanyProject> removeProject = CsConst.myCompanyProject.Where(p => p.userId == AccountInfoTmp.userId && p.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundPersonalTemplate).ToList();
                            if (removeProject.Count > 0)
                            {
                                foreach (CompanyProject li in removeProject)
                                {
                                    CsConst.myCompanyProject.Remove(li);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same sync as GetAccountTemplateList for shared templates. The removal scope is the
        /// company's shared templates, and userId is not overwritten.
        /// </summary>
        public static void GetCompanyTemplateList(AccountInfo AccountInfoTmp)
        {
            GetTemplateStruct ParamObj = new GetTemplateStruct();
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.sourcePlatform = "buspro";
            ParamObj.templateVisiable = "SharedTemplate";
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetTemplate, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null && rm_item.data.ToString() != "{}")
                {
                    GetTemplateListRespone respone = JsonConvert.DeserializeObject<GetTemplateListRespone>(JsonConvert.SerializeObject(rm_item.data));
                    if (respone != null && respone.list != null)
                    {
                        if (respone.list.Count > 0)
                        {
                            // Removal is limited to shared templates of the account's company that
                            // the reply no longer lists.
                            List<CompanyProject> removeProject = CsConst.myCompanyProject.Where(p => p.companyId == AccountInfoTmp.companyId && p.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundSharedTemplate && !respone.list.Select(t => t.templateId).Contains(p.templateId)).ToList();
                            if (removeProject.Count > 0)
                            {
                                foreach (CompanyProject li in removeProject)
                                {
                                    CsConst.myCompanyProject.Remove(li);
                                }
                            }
                            foreach (var tmp in respone.list)
                            {
                                if (CsConst.myCompanyProject.Where(p => p.templateId == tmp.templateId).Count() > 0)
                                {
                                    CompanyProject mproject = CsConst.myCompanyProject.Where(p => p.templateId == tmp.templateId).FirstOrDefault();
                                    if (mproject.myCompanyProjectTypeEnum != CompanyProjectTypeEnum.CloundSharedTemplate)
                                    {
                                        mproject.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CloundSharedTemplate;
                                    }
                                    // SetProjectStruct also copies the template's userId and
                                    // companyId onto the project.
                                    SetProjectStruct(mproject, tmp);
                                    GetTemplateUrlFunction(mproject, AccountInfoTmp);
                                }
                                else
                                {
                                    CompanyProject mCompanyProject = new CompanyProject();
                                    mCompanyProject.CompanyProjectGuid = Guid.NewGuid();
                                    mCompanyProject.isLoadedFileFromLocal = true;
                                    mCompanyProject.templateId = tmp.templateId;
                                    mCompanyProject.projectType = "Home";
                                    mCompanyProject.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CloundSharedTemplate;
                                    SetProjectStruct(mCompanyProject, tmp);
                                    GetTemplateUrlFunction(mCompanyProject, AccountInfoTmp);
                                    CsConst.myCompanyProject.Add(mCompanyProject);
                                }
                            }

                        }
                        else
                        {
                            List<CompanyProject> removeProject = CsConst.myCompanyProject.Where(p => p.companyId == AccountInfoTmp.companyId && p.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CloundSharedTemplate).ToList();
                            if (removeProject.Count > 0)
                            {
                                foreach (CompanyProject li in removeProject)
                                {
                                    CsConst.myCompanyProject.Remove(li);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies template metadata onto a project. The template name becomes communityName, and
        /// companyId and userId are overwritten with the template's values. templateId, the project
        /// kind and configUrl are left to the callers.
        /// </summary>
        private static void SetProjectStruct(CompanyProject project, TemplateStruct tmp)
        {
            project.appSource = tmp.appSource;
            project.companyId = tmp.companyId;
            project.sourceUserId = tmp.sourceUserId;
            project.communityName = tmp.templateName;
            project.templateVisiable = tmp.templateVisiable;
            project.tenantId = tmp.tenantId;
            project.userId = tmp.userId;
            project.sourceUserName = tmp.sourceUserName;
            project.createTime = tmp.createTime;
        }

        /// <summary>
        /// Loads the projects delivered to this debug user. They pass through CheckCompanyList with
        /// isDelivered set, which flags them for secondary commissioning and keeps the local
        /// debugStatus.
        /// </summary>
        public static void GetSecondaryCommissioningCompanyProjectList(AccountInfo AccountInfoTmp)
        {
            GetSecondaryCommissioningCompanyProjectListStruct ParamObj = new GetSecondaryCommissioningCompanyProjectListStruct();
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.debugUserId = AccountInfoTmp.userId;
            ParamObj.companyId = AccountInfoTmp.companyId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetSecondaryCommissioningCompanyProjectList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null && rm_item.data.ToString() != "{}")
                {
                    GetCompanyProjectRespone rep = JsonConvert.DeserializeObject<GetCompanyProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                    // CheckCompanyList accepts a null rep and then does nothing.
                    CheckCompanyList(rep, AccountInfoTmp,true);
                }
            }
        }

        /// <summary>
        /// All projects currently marked as cloud projects are first demoted to local. The list
        /// that follows re-promotes only the ones the cloud still returns, so projects dropped on
        /// the cloud remain as local projects instead of disappearing.
        /// </summary>
        public static void GetCompanyProjectList(AccountInfo AccountInfoTmp)
        {
            // ToList takes a snapshot so the loop does not enumerate the live collection.
            CsConst.myCompanyProject.ToList().ForEach(t =>
            {
                if (t.myCompanyProjectTypeEnum == CompanyProjectTypeEnum.CoundProject)
                {
                    t.isSecondaryCommissioning = false;
                    t.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.LocalProject;
                }
            });

            GetCompanyProjectStrcut ParamObj = new GetCompanyProjectStrcut();
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.companyId = AccountInfoTmp.companyId;
            ParamObj.debugUserId = AccountInfoTmp.userId;
            // protocolType is sent as the number 3 for every account.
            ParamObj.protocolType = 3;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetCompnyProjectList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null && rm_item.data.ToString() != "{}")
                {
                    GetCompanyProjectRespone rep = JsonConvert.DeserializeObject<GetCompanyProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                    // Projects demoted above return to cloud status only if this reply lists them.
                    CheckCompanyList(rep, AccountInfoTmp);

                }

            }
        }
        /// <summary>
        /// Adds unknown projects as new cloud projects, or refreshes the local copy. Matching is by
        /// communityId or communityCode. For delivered lists the cloud debugStatus is not copied,
        /// and the project is flagged for secondary commissioning.
        /// </summary>
        private static void CheckCompanyList(GetCompanyProjectRespone respone, AccountInfo AccountInfoTmp, bool isDelivered = false)
        {
            if (respone != null && respone.list != null && respone.list.Count > 0)
            {
                respone.list.ForEach(t =>
                {
                    // A local project with the same id or the same code counts as known, and the
                    // first such project is the one updated.
                    if (CsConst.myCompanyProject.Where(p => p.communityId == t.communityId || p.communityCode == t.communityCode).Count() <= 0)
                    {
                        // The parsed cloud object itself becomes the local entry, so it gets the
                        // cloud kind, the account's userId and a new guid before it is added.
                        t.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CoundProject;
                        t.userId = AccountInfoTmp.userId;
                        t.CompanyProjectGuid = Guid.NewGuid();
                        if(isDelivered)
                        {
                            t.isSecondaryCommissioning = true;
                        }
                        // A final debug time of 0 or less leaves LastModifyTime unset.
                        if (t.finalDebugTime > 0)
                            t.LastModifyTime = CommonFunction.ConvertToDateTime(t.finalDebugTime);
                        CsConst.myCompanyProject.Add(t);
                    }
                    else
                    {
                        CompanyProject mCompanyProject = CsConst.myCompanyProject.Where(p => p.communityId == t.communityId || p.communityCode == t.communityCode).FirstOrDefault();
                        // Known projects are switched to the cloud kind and get the cloud's id,
                        // URL, name, address, location and protocol.
                        mCompanyProject.myCompanyProjectTypeEnum = CompanyProjectTypeEnum.CoundProject;
                        mCompanyProject.communityId = t.communityId;
                        mCompanyProject.configUrl = t.configUrl;
                        if (!isDelivered)
                            mCompanyProject.debugStatus = t.debugStatus;
                        mCompanyProject.userId = AccountInfoTmp.userId;
                        mCompanyProject.communityName = t.communityName;
                        mCompanyProject.address = t.address;
                        // The existing location object is updated in place. It must be non-null on
                        // both sides.
                        mCompanyProject.location.cityCode = t.location.cityCode;
                        mCompanyProject.location.cityName = t.location.cityName;
                        mCompanyProject.location.provinceName = t.location.provinceName;
                        mCompanyProject.location.provinceCode = t.location.provinceCode;
                        mCompanyProject.location.nationCode = t.location.nationCode;
                        mCompanyProject.location.nationName = t.location.nationName;
                        mCompanyProject.protocolType = t.protocolType;
                        // houseIds is rebuilt from scratch so that ids removed on the cloud do not
                        // linger.
                        mCompanyProject.houseIds = new List<long>();
                        if (t.houseIds != null)
                        {
                            foreach (long Tmp in t.houseIds)
                            {
                                mCompanyProject.houseIds.Add(Tmp);
                            }
                        }
                        if (isDelivered)
                        {
                            mCompanyProject.isSecondaryCommissioning = true;
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Returns null when the request fails and an empty list when the home has no gateways, so
        /// callers can tell the two apart.
        /// </summary>
        public static List<GetGatewayListRespone> GetGateWayList(long sHomeId, AccountInfo AccountInfoTmp)
        {
            // GetGatewayList has no signing members, so this request goes out unsigned.
            GetGatewayList ParamObj = new GetGatewayList();
            ParamObj.homeId = sHomeId;
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetGatewWayList, strParam, true, AccountInfoTmp);
            if (rm_item == null || rm_item.code != 0)
                return null;
            List<GetGatewayListRespone> list = new List<GetGatewayListRespone>();
            if (rm_item.data != null && rm_item.data.ToString() != "{}")
                list = JsonConvert.DeserializeObject<List<GetGatewayListRespone>>(JsonConvert.SerializeObject(rm_item.data));
            return list;
        }
        /// <summary>
        /// Returns the raw data, the string "{}" when the call succeeds without data, or null on
        /// failure.
        /// </summary>
        public static object GetGateWayListObjectReture(long sHomeId, AccountInfo AccountInfoTmp)
        {
            // The same unsigned query as GetGateWayList, but the data is returned unparsed.
            GetGatewayList ParamObj = new GetGatewayList();
            ParamObj.homeId = sHomeId;
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetGatewWayList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null)
                    return rm_item.data;
                else
                    return "{}";
            }
            else
                return null;
        }
        /// <summary>
        /// Renames a cloud home. Only the reply code matters, and nothing local changes.
        /// </summary>
        public static bool EditProjectName(long HomeID, string strProjectName, AccountInfo AccountInfoTmp)
        {
            EditHome ParamObj = new EditHome();
            ParamObj.homeId = HomeID;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            // The sign is taken before homeName is assigned.
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            ParamObj.homeName = strProjectName;
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUpdateProject, strParam, true, AccountInfoTmp);
            if (rm_item == null || rm_item.code != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Deletes one house on the cloud by id. Returns whether the code was 0 and changes nothing
        /// locally.
        /// </summary>
        public static bool DeleteHouse(long houseId, AccountInfo AccountInfoTmp)
        {
            DeleteHouseStruct ParamObj = new DeleteHouseStruct();
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            // The sign is taken before houseIds is filled. Only one house is deleted per call even
            // though the endpoint takes a list.
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            ParamObj.houseIds = new List<long>();
            ParamObj.houseIds.Add(houseId);
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDeleteHouse, strParam, true, AccountInfoTmp);
            if (rm_item == null || rm_item.code != 0)
                return false;
            return true;
        }

        /// <summary>
        /// Deletes one cloud home by id. Returns whether the code was 0 and changes nothing
        /// locally.
        /// </summary>
        public static bool DeleteProject(long HomeID, AccountInfo AccountInfoTmp)
        {
            DeleteHome ParamObj = new DeleteHome();
            ParamObj.homeId = HomeID;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDeleteProject, strParam, true, AccountInfoTmp);
            if (rm_item == null || rm_item.code != 0)
                return false;
            return true;
        }



        /// <summary>
        /// Ensures the house has a cloud home. The account's cloud home list is refreshed first,
        /// and if a home with this house id already exists, its id and gateway flag are adopted and
        /// nothing is created. Otherwise a unique name is chosen and the home is created. Returns
        /// "" on success or the cloud code as text.
        /// </summary>
        public static string addNewProjectWithHouseId(CompanyProject CompanyProjectTmp, ProjectCommon ProjectTmp, AccountInfo AccountInfoTmp)
        {
            // Refreshes AccountInfoTmp.MyCloundProjectList. The match below and the name check
            // both read that refreshed list.
            AccountInfo.DownloadProjectListFromClound(AccountInfoTmp, false);
            foreach (AddProjectRespone Item in AccountInfoTmp.MyCloundProjectList)
            {
                // A cloud home whose homeId equals this house id means the home already exists.
                if (ProjectTmp != null && Item.homeId == ProjectTmp.houseId)
                {
                    ProjectTmp.homeId = Item.homeId;
                    ProjectTmp.isBindGateway = Item.isBindGateway;
                    return "";
                }
            }
            // When homeId already equals houseId, nothing is created and "" is returned.
            if (ProjectTmp.homeId != ProjectTmp.houseId)
            {
                if (CompanyProjectTmp.projectType != null && CompanyProjectTmp.projectType != "")
                {
                    // Single-house projects use the project name. Real-estate houses still named
                    // only by their number get the building name prefixed.
                    if (CompanyProjectTmp.projectType == "Home" || CompanyProjectTmp.projectType == "PublicBuilding")
                    {
                        if (ProjectTmp.ProjectName != CompanyProjectTmp.communityName)
                            ProjectTmp.ProjectName = CompanyProjectTmp.communityName;
                    }
                    else if (CompanyProjectTmp.projectType == "RealEstate")
                    {
                        if (ProjectTmp.ProjectName == ProjectTmp.houseNo)
                            ProjectTmp.ProjectName = ProjectTmp.BuildingName + ProjectTmp.houseNo;
                    }
                }
                // An empty name falls back to a localized default text before the uniqueness
                // check.
                if (ProjectTmp.ProjectName == null || ProjectTmp.ProjectName == "")
                    ProjectTmp.ProjectName = ControlCommonCscont.myLanguageList[509].CurrentDisplay;
                // Makes the name unique by appending a number, starting from the count of homes
                // already using it. For example, if two homes are named "A", the first try is
                // "A2", then "A3", and so on until a name is free.
                int i = 0;
                List<AddProjectRespone> li = AccountInfoTmp.MyCloundProjectList.Where(p => p.homeName == ProjectTmp.ProjectName).ToList();
                if (li.Count > 0)
                {
                    while (true)
                    {
                        string strTmp = ProjectTmp.ProjectName + (li.Count + i).ToString();
                        if (AccountInfoTmp.MyCloundProjectList.Where(p => p.homeName == strTmp).Count() <= 0)
                        {
                            ProjectTmp.ProjectName = strTmp;
                            break;
                        }
                        i++;
                    }
                }
                // The house id is sent as the homeId so the new home carries the same id as the
                // house.
                AddNewHome ParamObj = new AddNewHome();
                ParamObj.homeId = ProjectTmp.houseId;
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.homeName = ProjectTmp.ProjectName;
                ParamObj.homeType = "BUSPRO";
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
                string strParam = JsonConvert.SerializeObject(ParamObj);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddProject, strParam, true, AccountInfoTmp);
                if (rm_item != null && rm_item.code == 0)
                {
                    AddProjectRespone rep = JsonConvert.DeserializeObject<AddProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                    if (rep != null)
                    {
                        // A reply that parses to null leaves homeId unchanged, but the method
                        // still returns "".
                        ProjectTmp.homeId = rep.id;
                        ProjectTmp.localSecret = rep.localSecret;
                    }
                }
                else
                    return rm_item != null ? rm_item.code.ToString() : "3";
            }
            return "";
        }

        /// <summary>
        /// Creates a home with homeId 0, leaving the id to the cloud. It returns true on success
        /// even when the response has no data, in which case homeId is not set.
        /// </summary>
        public static bool addNewProject(ProjectCommon ProjectTmp, AccountInfo AccountInfoTmp)
        {
            // The home name is the project's name as it stands. No uniqueness check is made here.
            AddNewHome ParamObj = new AddNewHome();
            ParamObj.homeId = 0;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.homeName = ProjectTmp.ProjectName;
            ParamObj.homeType = "BUSPRO";
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddProject, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null && rm_item.data.ToString() != "{}")
                {
                    AddProjectRespone rep = JsonConvert.DeserializeObject<AddProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                    if (rep != null)
                    {
                        ProjectTmp.homeId = rep.id;
                    }
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Binds a gateway to the home. Every gateway already bound to the home is unbound first,
        /// so the home ends with only this one, and the unbind results are not checked. On success
        /// the returned gatewayId and the homeId are stored on whichever gateway object was given.
        /// Returns "" on success, the cloud code as text on failure, or "3" when there was no
        /// response.
        /// </summary>
        public static string BindGatewayToProject(ProjectCommon ProjectTmp, GateWayCommon GateWayCommonTmp, GatewayStruct GatewayStructTmp,
            string mac, string gatewayType, string groupName, string projectName, string userName, AccountInfo AccountInfoTmp)
        {
            // A failed list returns null, which skips the unbinding, and the bind still goes
            // ahead.
            List<GetGatewayListRespone> li = GetGateWayList(ProjectTmp.homeId, AccountInfoTmp);
            if (li != null && li.Count > 0)
            {
                foreach (GetGatewayListRespone item in li)
                {
                    UnBindGateWay(item.homeId, item.gatewayId, item.mac, AccountInfoTmp);
                }
            }
            BindGateway ParamObj = new BindGateway();
            ParamObj.gatewayType = gatewayType;
            ParamObj.mac = mac;
            ParamObj.groupName = groupName;
            ParamObj.projectName = projectName;
            ParamObj.userName = userName;
            ParamObj.encryptionType = 1;
            ParamObj.homeId = ProjectTmp.homeId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strBindGateWay, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                // The project is marked bound as soon as the code is 0, before the reply is
                // parsed.
                ProjectTmp.isBindGateway = true;
                GetGatewayListRespone mGetGatewayListRespone = JsonConvert.DeserializeObject<GetGatewayListRespone>(JsonConvert.SerializeObject(rm_item.data));
                // When both gateway objects are given, only GateWayCommonTmp is updated.
                if (GateWayCommonTmp != null)
                {
                    GateWayCommonTmp.gatewayIdTmp = mGetGatewayListRespone.gatewayId;
                    GateWayCommonTmp.homeIdTmp = ProjectTmp.homeId;

                }
                else if (GatewayStructTmp != null)
                {
                    GatewayStructTmp.homeIdTmp = ProjectTmp.homeId;
                    GatewayStructTmp.gatewayIdTmp = mGetGatewayListRespone.gatewayId;
                }
            }
            else
            {
                if (rm_item != null)
                    return rm_item.code.ToString();
                else
                    return "3";
            }
            return "";
        }

        /// <summary>
        /// Sends a homeId-only body to the remove-device path and returns whether the code was 0.
        /// Nothing local changes.
        /// </summary>
        public static bool DeleteMKSDJXMInHome(ProjectCommon ProjectTmp, AccountInfo AccountInfoTmp)
        {
            DeleteHome ParamObj = new DeleteHome();
            ParamObj.homeId = ProjectTmp.homeId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strDeleteDoorGatewayInHome, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {

            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Adds a door device to the project's home. Returns whether the code was 0 and changes
        /// nothing locally.
        /// </summary>
        public static bool BindMKSDJXMToHome(ProjectCommon ProjectTmp, GateWayCommon GateWayCommonTmp, AccountInfo AccountInfoTmp)
        {
            BindDoorGateWayToHome ParamObj = new BindDoorGateWayToHome();
            ParamObj.homeId = ProjectTmp.homeId;
            // The device MAC is upper-cased, so device_mac must not be null.
            ParamObj.mac = GateWayCommonTmp.objects.device_mac.ToUpper();
            ParamObj.deviceName = GateWayCommonTmp.objects.device_name;
            // A blank device name falls back to a localized default name.
            if (ParamObj.deviceName == null || ParamObj.deviceName.Trim() == "")
                ParamObj.deviceName = ControlCommonCscont.myLanguageList[1759].CurrentDisplay;
            ParamObj.spk = "door.gate";
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strAddDoorGateWayToHome, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {

            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Returns "" on success, the cloud code as text on failure, or "3" when there was no
        /// response, the same convention as BindGatewayToProject.
        /// </summary>
        public static string UnBindGateWay(long HomeID, long gatewayid, string Mac, AccountInfo AccountInfoTmp)
        {
            // Removes one gateway from a home, named by home id, gateway id and MAC.
            UnBindGateWayToHome ParamObj = new UnBindGateWayToHome();
            ParamObj.homeId = HomeID;
            ParamObj.gatewayId = gatewayid;
            ParamObj.mac = Mac;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUnBindGateWay, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                return "";
            }
            else
            {
                if (rm_item != null)
                    return rm_item.code.ToString();
                else
                    return "3";
            }
        }
        /// <summary>
        /// Makes two requests, one for ROOM entries and one for FLOOR entries. The floors are
        /// appended after the rooms in one list. Each request can fail on its own, and a failure
        /// only drops its half.
        /// </summary>
        public static GetRoomListRespone GetRoomListFromClound(long HomeID, AccountInfo AccountInfoTmp)
        {
            GetRoomListRespone RepObj = new GetRoomListRespone();
            GetRoomListRespone RepObj1 = new GetRoomListRespone();
            GetRoomListFromClounStrcut ParamObj = new GetRoomListFromClounStrcut();
            ParamObj.homeId = HomeID;
            ParamObj.roomType = "ROOM";
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetRoomList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                // rm_item.data is used without a null check.
                string strTmp = rm_item.data.ToString();
                if (strTmp != "{}")
                {
                    RepObj = JsonConvert.DeserializeObject<GetRoomListRespone>(JsonConvert.SerializeObject(rm_item.data));
                }
            }

            // A new request object is built rather than reusing the first, so the second sign
            // covers only the FLOOR query's state.
            ParamObj = new GetRoomListFromClounStrcut();
            ParamObj.homeId = HomeID;
            ParamObj.roomType = "FLOOR";
            ParamObj.pageSize = int.MaxValue;
            ParamObj.pageNo = 1;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            strParam = JsonConvert.SerializeObject(ParamObj);
            rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetRoomList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                string strTmp = rm_item.data.ToString();
                if (strTmp != "{}")
                {
                    RepObj1 = JsonConvert.DeserializeObject<GetRoomListRespone>(JsonConvert.SerializeObject(rm_item.data));
                    if (RepObj1 != null)
                    {
                        if (RepObj1.list != null && RepObj1.list.Count > 0)
                        {
                            foreach (AddRoomItemStruct Item in RepObj1.list)
                            {
                                // Floors are appended to the room reply's list, so they come after
                                // all rooms.
                                RepObj.list.Add(Item);
                            }
                        }
                    }
                }
            }
            return RepObj;
        }

        /// <summary>
        /// Returns the functions of one gateway. An empty reply object is returned when the call
        /// fails or the data is "{}".
        /// </summary>
        public static GetFunctionListRespone GetFunctionListFromClound(long HomeID, long GateWayID, AccountInfo AccountInfoTmp)
        {
            GetFunctionListRespone RepObj = new GetFunctionListRespone();
            GetFunctionList ParamObj = new GetFunctionList();
            ParamObj.homeId = HomeID;
            ParamObj.gatewayId = GateWayID;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetFunctionList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                string strTmp = rm_item.data.ToString();
                if (strTmp != "{}")
                {
                    RepObj = JsonConvert.DeserializeObject<GetFunctionListRespone>(JsonConvert.SerializeObject(rm_item.data));
                }
            }
            return RepObj;
        }
        /// <summary>
        /// Two-step read. The first call lists the scene ids of the gateway, and the second fetches
        /// their details. Returns null when either step fails or there are no scenes.
        /// </summary>
        public static List<sceneObj> GetSceneListFormClound(long HomeID, long GateWayID, AccountInfo AccountInfoTmp)
        {
            List<sceneObj> listObj = null;
            GetSceneList ParamObj = new GetSceneList();
            ParamObj.homeId = HomeID;
            ParamObj.gatewayId = GateWayID;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetSceneList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null)
                {
                    string strTmp = rm_item.data.ToString();
                    if (strTmp != "{}")
                    {
                        List<GetSceneListResponeItem> RetSceneList = JsonConvert.DeserializeObject<List<GetSceneListResponeItem>>(JsonConvert.SerializeObject(rm_item.data));
                        if (RetSceneList != null && RetSceneList.Count > 0)
                        {
                            // All returned scene ids go into one detail request, in the order the
                            // list gave them.
                            GetSceneInfo mGetSceneInfo = new GetSceneInfo();
                            mGetSceneInfo.userSceneIds = new List<string>();
                            foreach (GetSceneListResponeItem scene in RetSceneList)
                            {
                                mGetSceneInfo.userSceneIds.Add(scene.userSceneId);
                            }
                            mGetSceneInfo.appKey = "<APP_KEY>";
                            mGetSceneInfo.timestamp = CommonFunction.GetTimestampInt();
                            mGetSceneInfo.sign = CommonFunction.GetLoginSign(mGetSceneInfo, "");
                            strParam = JsonConvert.SerializeObject(mGetSceneInfo);
                            CloundStruct.CloundReceiveDataNew RetObjDeviceInfo = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetSceneInfo, strParam, true, AccountInfoTmp);
                            if (RetObjDeviceInfo != null && RetObjDeviceInfo.code == 0)
                            {
                                if (RetObjDeviceInfo.data != null)
                                {
                                    string strTmpL = RetObjDeviceInfo.data.ToString();
                                    if (strTmpL != "{}")
                                    {
                                        // The details are parsed as scenes. A "{}" or null detail
                                        // reply leaves the result null.
                                        listObj = JsonConvert.DeserializeObject<List<sceneObj>>(JsonConvert.SerializeObject(RetObjDeviceInfo.data));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return listObj;
        }

        /// <summary>
        /// Same two steps as the scene read. Blank logic ids are skipped, and the detail request is
        /// not sent when none remain. Returns null in those cases.
        /// </summary>
        public static List<LogicObject> GetLogicListFormClound(long HomeID, long GateWayID, AccountInfo AccountInfoTmp)
        {
            List<LogicObject> listObj = null;
            GetLogicList ParamObj = new GetLogicList();
            ParamObj.homeId = HomeID;
            ParamObj.gatewayId = GateWayID;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetLogicList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null)
                {
                    string strTmp = rm_item.data.ToString();
                    if (strTmp != "{}")
                    {
                        List<GetLogicListResponeItem> RetLogicList = JsonConvert.DeserializeObject<List<GetLogicListResponeItem>>(JsonConvert.SerializeObject(rm_item.data));
                        if (RetLogicList != null && RetLogicList.Count > 0)
                        {
                            GetLogicInfo mGetLogicInfo = new GetLogicInfo();
                            mGetLogicInfo.userLogicIds = new List<string>();
                            foreach (GetLogicListResponeItem LogicTmp in RetLogicList)
                            {
                                // Null and empty ids are left out of the detail request.
                                if (LogicTmp.userLogicId != null && LogicTmp.userLogicId != "")
                                    mGetLogicInfo.userLogicIds.Add(LogicTmp.userLogicId);
                            }
                            // The detail request is sent only when at least one id remains.
                            if (mGetLogicInfo.userLogicIds.Count > 0)
                            {
                                mGetLogicInfo.appKey = "<APP_KEY>";
                                mGetLogicInfo.timestamp = CommonFunction.GetTimestampInt();
                                mGetLogicInfo.sign = CommonFunction.GetLoginSign(mGetLogicInfo, "");
                                strParam = JsonConvert.SerializeObject(mGetLogicInfo);
                                CloundStruct.CloundReceiveDataNew RetObjDeviceInfo = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetLogicInfo, strParam, true, AccountInfoTmp);
                                if (RetObjDeviceInfo != null && RetObjDeviceInfo.code == 0)
                                {
                                    if (RetObjDeviceInfo.data != null)
                                    {
                                        string strTmpL = RetObjDeviceInfo.data.ToString();
                                        if (strTmpL != "{}")
                                        {
                                            listObj = JsonConvert.DeserializeObject<List<LogicObject>>(JsonConvert.SerializeObject(RetObjDeviceInfo.data));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return listObj;
        }

        /// <summary>
        /// Returns true whenever the request succeeds. The parsed device list is not used.
        /// </summary>
        public static bool GetDeviceListFormClound(long HomeID, AccountInfo AccountInfoTmp)
        {
            GetDeviceList ParamObj = new GetDeviceList();
            ParamObj.homeId = HomeID;
            // GetDeviceList has no signing members, so this request goes out unsigned.
            string strParam = JsonConvert.SerializeObject(ParamObj);
            CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetDeviceList, strParam, true, AccountInfoTmp);
            if (rm_item != null && rm_item.code == 0)
            {
                if (rm_item.data != null)
                {
                    string strTmp = rm_item.data.ToString();
                    if (strTmp != "{}")
                    {
                        List<AddDeviceItemStruct> receiveObj = JsonConvert.DeserializeObject<List<AddDeviceItemStruct>>(JsonConvert.SerializeObject(rm_item.data));
                        foreach (AddDeviceItemStruct Item in receiveObj)
                        {

                        }
                    }
                }
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Unsigned request for all home types.
        /// </summary>
        public static CloundStruct.CloundReceiveDataNew GetAccountHomeList(AccountInfo AccountInfoTmp)
        {
            GetHomeList Tmp = new GetHomeList();
            Tmp.homeType = "ALL";
            string strParam = JsonConvert.SerializeObject(Tmp);
            return CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetProject, strParam, true, AccountInfoTmp);
        }
        /// <summary>
        /// Signed request for the homes delivered to the account. The raw reply is returned for the
        /// caller to check.
        /// </summary>
        public static CloundStruct.CloundReceiveDataNew GetAccountDeliveProject(AccountInfo AccountInfoTmp)
        {
            GetDeliveHomeList Tmp = new GetDeliveHomeList();
            Tmp.homeType = "ALL";
            Tmp.appKey = "<APP_KEY>";
            Tmp.timestamp = CommonFunction.GetTimestampInt();
            Tmp.sign = CommonFunction.GetLoginSign(Tmp, "");
            string strParam = JsonConvert.SerializeObject(Tmp);
            return CommonHttpHlper.GetObjectbyPostURLToCloundNew(strGetDeliveProject, strParam, true, AccountInfoTmp);
        }
        /// <summary>
        /// The sign is taken before homelist is attached. Each call links one home to one room uuid
        /// under a project.
        /// </summary>
        public static CloundStruct.CloundReceiveDataNew CreatProjectCommissionWithAlteVoEvvaRix(long homeId, string projectId, string roomUuid, AccountInfo AccountInfoTmp)
        {
            AlteVoEvvaRixProjectIdAndRENVETOHomeIdObj ParamObj = new AlteVoEvvaRixProjectIdAndRENVETOHomeIdObj();
            AlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj Tmp = new AlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj();
            Tmp.homeId = homeId;
            // uid carries the room uuid from the location chain.
            Tmp.uid = roomUuid;
            ParamObj.projectId = projectId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            ParamObj.homelist = new List<AlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj>();
            ParamObj.homelist.Add(Tmp);
            string strParam = JsonConvert.SerializeObject(ParamObj);
            return CommonHttpHlper.GetObjectbyPostURLToCloundNew(strCreateProjectCommission, strParam, true, AccountInfoTmp);
        }
        /// <summary>
        /// Updates one existing link, named by ID, to a new home, project and room uuid. mdylist is
        /// attached after signing.
        /// </summary>
        public static CloundStruct.CloundReceiveDataNew UpdateProjectCommissionWithAlteVoEvvaRix(long ID, long homeId, string projectId, string roomUuid, AccountInfo AccountInfoTmp)
        {
            UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdObj ParamObj = new UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdObj();
            UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj Tmp = new UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj();
            Tmp.id = ID;
            Tmp.homeId = homeId;
            Tmp.uid = roomUuid;
            Tmp.projectId = projectId;
            ParamObj.appKey = "<APP_KEY>";
            ParamObj.timestamp = CommonFunction.GetTimestampInt();
            ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
            ParamObj.mdylist = new List<UpdateAlteVoEvvaRixProjectIdAndRENVETOHomeIdHomeListObj>();
            ParamObj.mdylist.Add(Tmp);
            string strParam = JsonConvert.SerializeObject(ParamObj);
            return CommonHttpHlper.GetObjectbyPostURLToCloundNew(strUpdateProjectCommission, strParam, true, AccountInfoTmp);
        }


        /// <summary>
        /// Collects every page of commission links. It stops on a failed request, empty data, or
        /// the last page, and returns what was gathered so far, never null.
        /// </summary>
        public static List<CloundAlteVoEvvaRixProjectStruct> GetProjectCommissionWithAlteVoEvvaRix(AccountInfo AccountInfoTmp)
        {
            byte pageNoTmp = 1;
            List<CloundAlteVoEvvaRixProjectStruct> retObjTmp = new List<CloundAlteVoEvvaRixProjectStruct>();
            while (true)
            {
                // A new request is built and signed for each page.
                GetAlteVoProjectCommission ParamObj = new GetAlteVoProjectCommission();
                ParamObj.pageSize = int.MaxValue;
                ParamObj.pageNo = pageNoTmp;
                ParamObj.appKey = "<APP_KEY>";
                ParamObj.timestamp = CommonFunction.GetTimestampInt();
                ParamObj.sign = CommonFunction.GetLoginSign(ParamObj, "");
                string strParam = JsonConvert.SerializeObject(ParamObj);
                CloundStruct.CloundReceiveDataNew rm_item = CommonHttpHlper.GetObjectbyPostURLToCloundNew(strListProjectCommission, strParam, true, AccountInfoTmp);
                if (rm_item == null || rm_item.code != 0)
                    break;
                if (rm_item.data == null || rm_item.data.ToString() == "{}")
                    break;
                GetCloundAlteVoEvvaRixProjectRespone rep = JsonConvert.DeserializeObject<GetCloundAlteVoEvvaRixProjectRespone>(JsonConvert.SerializeObject(rm_item.data));
                if (rep == null || rep.list == null)
                    break;
                // Each page's items are appended in reply order.
                foreach (CloundAlteVoEvvaRixProjectStruct Tmp in rep.list)
                    retObjTmp.Add(Tmp);

                if (rep.totalPage <= 1 || pageNoTmp >= rep.totalPage)
                    break;
                pageNoTmp++;

            }
            return retObjTmp;
        }
    }//end Class UploadProjectInfoToClound


}//end namspace DeviceCommon
