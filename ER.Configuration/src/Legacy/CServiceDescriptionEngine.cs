using System;

namespace ER.Configuration.Legacy
{
    #region 14.0 variants

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2007.
    /// </summary>
    public class ServiceDescriptionEngineER2007_4_10_2 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2007_4_10_2 class.
        /// </summary>
        public ServiceDescriptionEngineER2007_4_10_2()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("7279E9AB-B6BA-44AF-BFB1-44906E6CF963"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2007.
    /// </summary>
    public class ServiceDescriptionEngineER2007_4_14_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2007_4_14_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2007_4_14_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("07F96C63-CDCE-468C-B102-814A9A7680C2"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2007.
    /// </summary>
    public class ServiceDescriptionEngineER2007_4_15_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2007_4_15_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2007_4_15_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("07CE2729-DB68-4ED4-9D34-224051896BBE"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2007.
    /// </summary>
    public class ServiceDescriptionEngineER2007_4_16_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2007_4_16_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2007_4_16_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("075ABCD9-3A1D-424D-A5D6-30204E86D5CF"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2007.
    /// </summary>
    public class ServiceDescriptionEngineER2007_4_17_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2007_4_17_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2007_4_17_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("078D5DC0-8FD7-441F-8EB7-709899277274"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2010.
    /// </summary>
    public class ServiceDescriptionEngineER2010_3_10_2 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2010_3_10_2 class.
        /// </summary>
        public ServiceDescriptionEngineER2010_3_10_2()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("6D961F2C-C26F-4BC4-AC62-1B5E2ADCD2E6"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2010.
    /// </summary>
    public class ServiceDescriptionEngineER2010_3_14_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2010_3_14_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2010_3_14_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("10C5C99F-3209-4F5C-905A-BB99D5E8128A"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2010.
    /// </summary>
    public class ServiceDescriptionEngineER2010_3_15_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2010_3_15_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2010_3_15_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("10071178-F378-4221-BA00-6861A1871170"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2010.
    /// </summary>
    public class ServiceDescriptionEngineER2010_3_16_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2010_3_16_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2010_3_16_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("103E7AAD-0C13-4CCD-8EA3-5E8E2268B333"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2010.
    /// </summary>
    public class ServiceDescriptionEngineER2010_3_17_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2010_3_17_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2010_3_17_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("10CC746A-3BC1-4128-8C51-8A82A5229C21"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2013.
    /// </summary>
    public class ServiceDescriptionEngineER2013_2_10_2 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2013_2_10_2 class.
        /// </summary>
        public ServiceDescriptionEngineER2013_2_10_2()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("9A19A351-BAA2-41C5-957E-A435E5524701"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2013.
    /// </summary>
    public class ServiceDescriptionEngineER2013_2_14_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2013_2_14_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2013_2_14_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("13811C64-1471-4F76-AE10-0D90E98056E1"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2013.
    /// </summary>
    public class ServiceDescriptionEngineER2013_2_15_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2013_2_15_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2013_2_15_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("134D50EC-74C6-46E6-BD4C-07E853D15A4B"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2013.
    /// </summary>
    public class ServiceDescriptionEngineER2013_2_16_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2013_2_16_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2013_2_16_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("13F4BF70-237F-4DE6-A4D1-699F3E7678A3"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2013.
    /// </summary>
    public class ServiceDescriptionEngineER2013_2_17_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2013_2_17_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2013_2_17_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("1318AF56-CEE7-423A-BBF8-F280819F5D0B"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2016.
    /// </summary>
    public class ServiceDescriptionEngineER2016_1_10_2 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2016_1_10_2 class.
        /// </summary>
        public ServiceDescriptionEngineER2016_1_10_2()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("5AC951A8-A71A-499E-B398-F091419CD782"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2016.
    /// </summary>
    public class ServiceDescriptionEngineER2016_1_14_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2016_1_14_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2016_1_14_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("161F3462-C028-4F02-88C2-A40EC220A170"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2016.
    /// </summary>
    public class ServiceDescriptionEngineER2016_1_15_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2016_1_15_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2016_1_15_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("16ED2B6A-52B9-429E-AAFF-4A0F91CC3F2F"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2016.
    /// </summary>
    public class ServiceDescriptionEngineER2016_1_16_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2016_1_16_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2016_1_16_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("16ED0F9A-8679-4C66-8EF9-1E6046B0A3A3"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2016.
    /// </summary>
    public class ServiceDescriptionEngineER2016_1_17_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2016_1_17_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2016_1_17_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("165C5C02-95C5-40EE-B30B-6A2F7E450E31"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2019.
    /// </summary>
    public class ServiceDescriptionEngineER2019_1_10_2 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2019_1_10_2 class.
        /// </summary>
        public ServiceDescriptionEngineER2019_1_10_2()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("19C1FD2E-C34D-4D16-AF01-D8EF51AF9271"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2019.
    /// </summary>
    public class ServiceDescriptionEngineER2019_1_14_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2019_1_14_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2019_1_14_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("19E605B1-D436-4531-8252-828728126997"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2019.
    /// </summary>
    public class ServiceDescriptionEngineER2019_1_15_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2019_1_15_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2019_1_15_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("1944F87F-A82F-4CFC-8050-77C9C5E0C88C"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2019.
    /// </summary>
    public class ServiceDescriptionEngineER2019_1_16_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2019_1_16_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2019_1_16_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("19F8F134-DF40-469F-9365-7B2210AF3059"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder 2019.
    /// </summary>
    public class ServiceDescriptionEngineER2019_1_17_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineER2019_1_17_0 class.
        /// </summary>
        public ServiceDescriptionEngineER2019_1_17_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("19753959-4CC1-4DB2-A3F6-DF2B791EF597"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder Pro.
    /// </summary>
    public class ServiceDescriptionEngineERPro_2_10_2 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineERPro_2_10_2 class.
        /// </summary>
        public ServiceDescriptionEngineERPro_2_10_2()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("A056252B-8245-4585-8DD0-E44D949EBFE7"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder Pro.
    /// </summary>
    public class ServiceDescriptionEngineERPro_2_14_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineERPro_2_14_0 class.
        /// </summary>
        public ServiceDescriptionEngineERPro_2_14_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("EA434BC9-ABC1-4EAA-9BCA-D0F4359F561E"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder Pro.
    /// </summary>
    public class ServiceDescriptionEngineERPro_2_15_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineERPro_2_15_0 class.
        /// </summary>
        public ServiceDescriptionEngineERPro_2_15_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("A4D899C5-24F5-4557-BC53-3566A113F795"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder Pro.
    /// </summary>
    public class ServiceDescriptionEngineERPro_2_16_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineERPro_2_16_0 class.
        /// </summary>
        public ServiceDescriptionEngineERPro_2_16_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("AF35F89C-CFD8-4F8C-A5DB-1E3301A71A33"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    /// <summary>
    /// Provides data about service for supported architecture and product.
    /// Email Reminder Pro.
    /// </summary>
    public class ServiceDescriptionEngineERPro_2_17_0 : CServiceDescription
    {
        /// <summary>
        /// Returns an instance of ServiceDescriptionEngineERPro_2_17_0 class.
        /// </summary>
        public ServiceDescriptionEngineERPro_2_17_0()
            : base(CProductConfig.ServiceNameEngine,
                new Guid("A93FFA1C-1FAE-4C57-B547-5D5BD893F079"),   // ProductCode
                Guid.Empty                                          // UpgradeCode
                )
        {
        }
    }

    #endregion
}
