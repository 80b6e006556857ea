namespace TenantsConfigurator.ProxySettingsStorage {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleMonthly", Namespace="http://www.calnelia.com")]
    public class ScheduleMonthly : ScheduleTimeRange {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EnumDays[] DaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EnumMonths[] MonthsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumDays[] Days {
            get {
                return this.DaysField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysField, value) != true)) {
                    this.DaysField = value;
                    this.RaisePropertyChanged("Days");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumMonths[] Months {
            get {
                return this.MonthsField;
            }
            set {
                if ((object.ReferenceEquals(this.MonthsField, value) != true)) {
                    this.MonthsField = value;
                    this.RaisePropertyChanged("Months");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleYearly", Namespace="http://www.calnelia.com")]
    public class ScheduleYearly : ScheduleTimeRange {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private EnumMonths[] MonthsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EnumMonths[] Months {
            get {
                return this.MonthsField;
            }
            set {
                if ((object.ReferenceEquals(this.MonthsField, value) != true)) {
                    this.MonthsField = value;
                    this.RaisePropertyChanged("Months");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleWeekly", Namespace="http://www.calnelia.com")]
    public class ScheduleWeekly : ScheduleTimeRange {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DayOfWeek[] DaysOfWeekField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastDateCheckField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DayOfWeek[] DaysOfWeek {
            get {
                return this.DaysOfWeekField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysOfWeekField, value) != true)) {
                    this.DaysOfWeekField = value;
                    this.RaisePropertyChanged("DaysOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((this.IntervalField.Equals(value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastDateCheck {
            get {
                return this.LastDateCheckField;
            }
            set {
                if ((this.LastDateCheckField.Equals(value) != true)) {
                    this.LastDateCheckField = value;
                    this.RaisePropertyChanged("LastDateCheck");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleMonthly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleWeekly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleYearly))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ScheduleDaily))]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleTimeRange", Namespace="http://www.calnelia.com")]
    public class ScheduleTimeRange : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RangeEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RangeStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CScheduleTimeAndRangeDescEnumRangeType RangeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan TimeEndField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan TimeStartField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CScheduleTimeAndRangeDescEnumTimeType TimeTypeField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RangeEnd {
            get {
                return this.RangeEndField;
            }
            set {
                if ((this.RangeEndField.Equals(value) != true)) {
                    this.RangeEndField = value;
                    this.RaisePropertyChanged("RangeEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RangeStart {
            get {
                return this.RangeStartField;
            }
            set {
                if ((this.RangeStartField.Equals(value) != true)) {
                    this.RangeStartField = value;
                    this.RaisePropertyChanged("RangeStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CScheduleTimeAndRangeDescEnumRangeType RangeType {
            get {
                return this.RangeTypeField;
            }
            set {
                if ((this.RangeTypeField.Equals(value) != true)) {
                    this.RangeTypeField = value;
                    this.RaisePropertyChanged("RangeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan TimeEnd {
            get {
                return this.TimeEndField;
            }
            set {
                if ((this.TimeEndField.Equals(value) != true)) {
                    this.TimeEndField = value;
                    this.RaisePropertyChanged("TimeEnd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan TimeStart {
            get {
                return this.TimeStartField;
            }
            set {
                if ((this.TimeStartField.Equals(value) != true)) {
                    this.TimeStartField = value;
                    this.RaisePropertyChanged("TimeStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CScheduleTimeAndRangeDescEnumTimeType TimeType {
            get {
                return this.TimeTypeField;
            }
            set {
                if ((this.TimeTypeField.Equals(value) != true)) {
                    this.TimeTypeField = value;
                    this.RaisePropertyChanged("TimeType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduleDaily", Namespace="http://www.calnelia.com")]
    public class ScheduleDaily : ScheduleTimeRange {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastDayCheckField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CScheduleDailyDescEnumDailyTrigger TriggerField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Interval {
            get {
                return this.IntervalField;
            }
            set {
                if ((this.IntervalField.Equals(value) != true)) {
                    this.IntervalField = value;
                    this.RaisePropertyChanged("Interval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastDayCheck {
            get {
                return this.LastDayCheckField;
            }
            set {
                if ((this.LastDayCheckField.Equals(value) != true)) {
                    this.LastDayCheckField = value;
                    this.RaisePropertyChanged("LastDayCheck");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CScheduleDailyDescEnumDailyTrigger Trigger {
            get {
                return this.TriggerField;
            }
            set {
                if ((this.TriggerField.Equals(value) != true)) {
                    this.TriggerField = value;
                    this.RaisePropertyChanged("Trigger");
                }
            }
        }
    }
}
