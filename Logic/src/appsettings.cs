namespace Logic
{
	// THIS CODE IS GENERATED - DO NOT MODIFY
	// Note: Changes to this file should be made to appSettings.txt and this code regenerated
	public partial class AppSettings
	{
		/// <summary>
		/// Each property calls Get on every access and may return null.
		/// </summary>
		public static string ConnectionString => Get("ConnectionString");
		public static string smtp => Get("smtp");
		/// <summary>
		/// IsSSL and isActive are returned as strings; callers parse them.
		/// </summary>
		public static string IsSSL => Get("IsSSL");
		public static string userName => Get("userName");
		public static string password => Get("password");
		public static string isActive => Get("isActive");
	}
}
