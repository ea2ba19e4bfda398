using System;
using System.ComponentModel;
using System.Diagnostics;

using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;

using Entity;



	namespace RENRIRA.Web45.Code.Entity
	{
		using System;
		using Mindscape.LightSpeed;
		using System.ComponentModel;
		using System.Diagnostics;
		using System.CodeDom.Compiler;

		[Serializable]
		[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]		[DataObject]		[Table("dbRoles", IdentityMethod = IdentityMethod.IdentityColumn)]	public class dbRole : Entity<int>
	{
			#region Properties

			public const string SCodeField = "SCode";		
			private string _sCode;
			/// <summary>
			/// Gets or sets the entity's <see cref="SCode"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string SCode
			{
				get
				{
					return Get(ref _sCode, "SCode");
				}
				set
				{
					Set(ref _sCode, value, "SCode");
				}
			}
									public const string RoleIdField = "RoleId";		
			private string _roleId;
			/// <summary>
			/// Gets or sets the entity's <see cref="RoleId"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string RoleId
			{
				get
				{
					return Get(ref _roleId, "RoleId");
				}
				set
				{
					Set(ref _roleId, value, "RoleId");
				}
			}
						#endregion
		}
	}
