namespace PicoBlogger.picobloggerWebService {

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    public class ApplicationInfo {

        public int ApplicationId;

        public string ApplicationVersion;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    public class Tag {

        public int Id;

        public string Name;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    public class SubscriptionInfo {

        public int BlogId;

        public string BlogName;

        public int OwnerId;

        public bool ProfilePhotoExists;
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    public enum GenderType {

        /// <remarks/>
        Male = 1,

        /// <remarks/>
        Female = 2,

        /// <remarks/>
        NA = 3,
    }
}
#pragma warning disable 1591

namespace PicoBlogger.picobloggerWebService {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    public enum CriteriaCombinationMode {
        
        /// <remarks/>
        AND,
        
        /// <remarks/>
        OR,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    [System.FlagsAttribute()]
    public enum MoblogVisibility {
        
        /// <remarks/>
        ShowOnPublic = 1,
        
        /// <remarks/>
        Private = 2,
        
        /// <remarks/>
        ShowOnPublicCleared = 4,
        
        /// <remarks/>
        FlaggedCleared = 8,
        
        /// <remarks/>
        Flagged = 16,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.welsalor.com")]
    public enum SubscriptionType {
        
        /// <remarks/>
        Picoblogger,
        
        /// <remarks/>
        Email,
        
        /// <remarks/>
        SMS,
        
        /// <remarks/>
        MMS,
        
        /// <remarks/>
        Not,
    }
}

#pragma warning restore 1591
