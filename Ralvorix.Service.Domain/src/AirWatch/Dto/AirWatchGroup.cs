using System.Text.Json.Serialization;

namespace Ralvorix.Service.Domain.AirWatch.Dto
{
 /// <summary>
 /// Air watch organization group dto.
 /// </summary>
 public class AirWatchOrganizationGroupDto
 {
  /// <summary>
  /// Gets or sets the name.
  /// </summary>
  /// <value>The name.</value>
  public string Name { get; set; }

  /// <summary>
  /// Gets or sets the group identifier.
  /// </summary>
  /// <value>The group identifier.</value>
  public string GroupId { get; set; }

  /// <summary>
  /// Gets or sets the type of the location group.
  /// </summary>
  /// <value>The type of the location group.</value>
  public string LocationGroupType { get; set; }

  /// <summary>
  /// Gets or sets the country.
  /// </summary>
  /// <value>The country.</value>
  public string Country { get; set; }
  /// <summary>
  /// Gets or sets the locale.
  /// </summary>
  /// <value>The locale.</value>
  public string Locale { get; set; }
  /// <summary>
  /// Gets or sets the created on.
  /// </summary>
  /// <value>The created on.</value>
  public string CreatedOn { get; set; }
  /// <summary>
  /// Gets or sets the lg level.
  /// </summary>
  /// <value>The lg level.</value>
  public int LgLevel { get; set; }
  /// <summary>
  /// Gets or sets the users.
  /// </summary>
  /// <value>The users.</value>
  public string Users { get; set; }
  /// <summary>
  /// Gets or sets the admins.
  /// </summary>
  /// <value>The admins.</value>
  public string Admins { get; set; }
  /// <summary>
  /// Gets or sets the devices.
  /// </summary>
  /// <value>The devices.</value>
  public string Devices { get; set; }
  /// <summary>
  /// Gets or sets the id.
  /// </summary>
  /// <value>The id.</value>
  public AirWatchIdDto Id { get; set; }
  /// <summary>
  /// Gets or sets the uuid.
  /// </summary>
  /// <value>The uuid.</value>
  public string Uuid { get; set; }

  /// <summary>
  /// Initializes a new instance of the <see cref="AirWatchOrganizationGroupDto"/> class.
  /// </summary>
  public AirWatchOrganizationGroupDto()
  {

  }
 }

 /// <summary>
 /// Air watch user dto.
 /// </summary>
 public class AirWatchUserDto
 {


  /// <summary>
  /// Gets or sets the name of the user.
  /// </summary>
  /// <value>The name of the user.</value>
  public string UserName { get; set; }

  /// <summary>
  /// Gets or sets the first name of the user.
  /// </summary>
  /// <value>The first name of the user.</value>
  public string FirstName { get; set; }
  /// <summary>
  /// Gets or sets the last name of the user.
  /// </summary>
  /// <value>The last name of the user.</value>
  public string LastName { get; set; }
  /// <summary>
  /// Gets or sets the status.
  /// </summary>
  /// <value>The status.</value>
  public bool Status { get; set; }
  /// <summary>
  /// Gets or sets the email.
  /// </summary>
  /// <value>The email.</value>
  public string Email { get; set; }
  /// <summary>
  /// Gets or sets the type of the security.
  /// </summary>
  /// <value>The type of the security.</value>
  public int SecurityType { get; set; }
  /// <summary>
  /// Gets or sets the contact number.
  /// </summary>
  /// <value>The contact number.</value>
  public string ContactNumber { get; set; }
  /// <summary>
  /// Gets or sets the mobile number.
  /// </summary>
  /// <value>The mobile number.</value>
  public string MobileNumber { get; set; }
  /// <summary>
  /// Gets or sets the type of the message.
  /// </summary>
  /// <value>The type of the message.</value>
  public int MessageType { get; set; }
  /// <summary>
  /// Gets or sets the name of the email user.
  /// </summary>
  /// <value>The name of the email user.</value>
  public string EmailUserName { get; set; }
  /// <summary>
  /// Gets or sets the group.
  /// </summary>
  /// <value>The group.</value>
  public string Group { get; set; }
  /// <summary>
  /// Gets or sets the location group id.
  /// </summary>
  /// <value>The location group id.</value>
  public string LocationGroupId { get; set; }
  /// <summary>
  /// Gets or sets the organization group uuid.
  /// </summary>
  /// <value>The organization group uuid.</value>
  public string OrganizationGroupUuid { get; set; }
  /// <summary>
  /// Gets or sets the role.
  /// </summary>
  /// <value>The role.</value>
  public string Role { get; set; }
  /// <summary>
  /// Gets or sets the enrolled devices count.
  /// </summary>
  /// <value>The enrolled devices count.</value>
  public string EnrolledDevicesCount { get; set; }
  /// <summary>
  /// Gets or sets the custom attribute1.
  /// </summary>
  /// <value>The custom attribute1.</value>
  public string CustomAttribute1 { get; set; }
  /// <summary>
  /// Gets or sets the custom attribute2.
  /// </summary>
  /// <value>The custom attribute2.</value>
  public string CustomAttribute2 { get; set; }
  /// <summary>
  /// Gets or sets the custom attribute3.
  /// </summary>
  /// <value>The custom attribute3.</value>
  public string CustomAttribute3 { get; set; }
  /// <summary>
  /// Gets or sets the custom attribute4.
  /// </summary>
  /// <value>The custom attribute4.</value>
  public string CustomAttribute4 { get; set; }
  /// <summary>
  /// Gets or sets the custom attribute5.
  /// </summary>
  /// <value>The custom attribute5.</value>
  public string CustomAttribute5 { get; set; }
  /// <summary>
  /// Gets or sets the external identifier.
  /// </summary>
  /// <value>The external identifier.</value>
  public string ExternalId { get; set; }

  /// <summary>
  /// Gets or sets the staging mode.
  /// </summary>
  /// <value>The staging mode.</value>
  public int StagingMode { get; set; }
  /// <summary>
  /// Gets or sets a value indicating whether this instance is device staging enabled.
  /// </summary>
  /// <value><c>true</c> if this instance is device staging enabled; otherwise, <c>false</c>.</value>
  public bool DeviceStagingEnabled { get; set; }
  /// <summary>
  /// Gets or sets the id.
  /// </summary>
  /// <value>The id.</value>
  public AirWatchIdDto Id { get; set; }
  /// <summary>
  /// Gets or sets the uuid.
  /// </summary>
  /// <value>The uuid.</value>
  public string Uuid { get; set; }
  /// <summary>
  /// Initializes a new instance of the <see cref="AirWatchUserDto"/> class.
  /// </summary>
  public AirWatchUserDto()
  {

  }
 }
}
