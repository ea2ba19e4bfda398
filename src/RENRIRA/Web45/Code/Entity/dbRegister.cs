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
		[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]		[DataObject]	public class dbRegister : Entity<int>
	{
			#region Properties

			public const string ContactNameField = "ContactName";		
			private string _contactName;
			/// <summary>
			/// Gets or sets the entity's <see cref="ContactName"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string ContactName
			{
				get
				{
					return Get(ref _contactName, "ContactName");
				}
				set
				{
					Set(ref _contactName, value, "ContactName");
				}
			}
									public const string CompanyNameField = "CompanyName";		
			private string _companyName;
			/// <summary>
			/// Gets or sets the entity's <see cref="CompanyName"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string CompanyName
			{
				get
				{
					return Get(ref _companyName, "CompanyName");
				}
				set
				{
					Set(ref _companyName, value, "CompanyName");
				}
			}
									public const string AddressField = "Address";		
			private string _address;
			/// <summary>
			/// Gets or sets the entity's <see cref="Address"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string Address
			{
				get
				{
					return Get(ref _address, "Address");
				}
				set
				{
					Set(ref _address, value, "Address");
				}
			}
									public const string CityField = "City";		
			private string _city;
			/// <summary>
			/// Gets or sets the entity's <see cref="City"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string City
			{
				get
				{
					return Get(ref _city, "City");
				}
				set
				{
					Set(ref _city, value, "City");
				}
			}
									public const string StateField = "State";		
			private string _state;
			/// <summary>
			/// Gets or sets the entity's <see cref="State"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string State
			{
				get
				{
					return Get(ref _state, "State");
				}
				set
				{
					Set(ref _state, value, "State");
				}
			}
									public const string ZIPField = "ZIP";		
			private string _zIP;
			/// <summary>
			/// Gets or sets the entity's <see cref="ZIP"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string ZIP
			{
				get
				{
					return Get(ref _zIP, "ZIP");
				}
				set
				{
					Set(ref _zIP, value, "ZIP");
				}
			}
									public const string PhoneField = "Phone";		
			private string _phone;
			/// <summary>
			/// Gets or sets the entity's <see cref="Phone"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string Phone
			{
				get
				{
					return Get(ref _phone, "Phone");
				}
				set
				{
					Set(ref _phone, value, "Phone");
				}
			}
									public const string EmailField = "Email";		
			private string _email;
			/// <summary>
			/// Gets or sets the entity's <see cref="Email"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string Email
			{
				get
				{
					return Get(ref _email, "Email");
				}
				set
				{
					Set(ref _email, value, "Email");
				}
			}
									public const string AmountField = "Amount";		
			private string _amount;
			/// <summary>
			/// Gets or sets the entity's <see cref="Amount"/> value, and tracks changes to the value.
			/// </summary>
											[DebuggerNonUserCode]			public string Amount
			{
				get
				{
					return Get(ref _amount, "Amount");
				}
				set
				{
					Set(ref _amount, value, "Amount");
				}
			}
									public const string idField = "id";		
			private int _id;
			/// <summary>
			/// Gets or sets the entity's <see cref="id"/> value, and tracks changes to the value.
			/// </summary>
													[DebuggerNonUserCode]			public int id
			{
				get
				{
					return Get(ref _id, "id");
				}
				set
				{
					Set(ref _id, value, "id");
				}
			}
						#endregion
		}
	}
