namespace PicoBlogger.picobloggerWebService {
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
