using System;
using System.ComponentModel;
using System.Diagnostics;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;


	namespace RENRIRA.Web45.Code.Entity
	{
		using System;
		using Mindscape.LightSpeed;
		using System.ComponentModel;
		using System.Diagnostics;
		using System.CodeDom.Compiler;

		[Serializable]
		[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]		[DataObject]		[Table("dbLogs", IdentityMethod = IdentityMethod.IdentityColumn)]	public class dbLog : Entity<int>
	{
			#region Properties

			public const string CodeField = "Code";		
			private int _code;
			/// <summary>
			/// Gets or sets the entity's <see cref="Code"/> value, and tracks changes to the value.
			/// </summary>
													[DebuggerNonUserCode]			public int Code
			{
				get
				{
					return Get(ref _code, "Code");
				}
				set
				{
					Set(ref _code, value, "Code");
				}
			}
									public const string DDateTimeField = "DDateTime";		
			private System.DateTime _dDateTime;
			/// <summary>
			/// Gets or sets the entity's <see cref="DDateTime"/> value, and tracks changes to the value.
			/// </summary>
													[DebuggerNonUserCode]			public System.DateTime DDateTime
			{
				get
				{
					return Get(ref _dDateTime, "DDateTime");
				}
				set
				{
					Set(ref _dDateTime, value, "DDateTime");
				}
			}
									public const string ActionField = "Action";		
			private string _action;
			/// <summary>
			/// Gets or sets the entity's <see cref="Action"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string Action
			{
				get
				{
					return Get(ref _action, "Action");
				}
				set
				{
					Set(ref _action, value, "Action");
				}
			}
									public const string UserNameField = "UserName";		
			private string _userName;
			/// <summary>
			/// Gets or sets the entity's <see cref="UserName"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string UserName
			{
				get
				{
					return Get(ref _userName, "UserName");
				}
				set
				{
					Set(ref _userName, value, "UserName");
				}
			}
									public const string TitleOfWindowField = "TitleOfWindow";		
			private string _titleOfWindow;
			/// <summary>
			/// Gets or sets the entity's <see cref="TitleOfWindow"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string TitleOfWindow
			{
				get
				{
					return Get(ref _titleOfWindow, "TitleOfWindow");
				}
				set
				{
					Set(ref _titleOfWindow, value, "TitleOfWindow");
				}
			}
									public const string IPAddressField = "IPAddress";		
			private string _iPAddress;
			/// <summary>
			/// Gets or sets the entity's <see cref="IPAddress"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string IPAddress
			{
				get
				{
					return Get(ref _iPAddress, "IPAddress");
				}
				set
				{
					Set(ref _iPAddress, value, "IPAddress");
				}
			}
									public const string MachineNameField = "MachineName";		
			private string _machineName;
			/// <summary>
			/// Gets or sets the entity's <see cref="MachineName"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string MachineName
			{
				get
				{
					return Get(ref _machineName, "MachineName");
				}
				set
				{
					Set(ref _machineName, value, "MachineName");
				}
			}
									public const string ObjEmployeeField = "ObjEmployee";		
			private string _objEmployee;
			/// <summary>
			/// Gets or sets the entity's <see cref="ObjEmployee"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string ObjEmployee
			{
				get
				{
					return Get(ref _objEmployee, "ObjEmployee");
				}
				set
				{
					Set(ref _objEmployee, value, "ObjEmployee");
				}
			}
						#endregion
		}
	}
