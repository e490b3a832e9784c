using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class Updates : object, System.ComponentModel.INotifyPropertyChanged {
    
    private object[] itemsField;
    
    [System.Xml.Serialization.XmlElementAttribute("Paf", typeof(UpdatesPaf), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("Repository", typeof(UpdatesRepository), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlElementAttribute("Xsl", typeof(UpdatesXsl), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public object[] Items {
        get {
            return this.itemsField;
        }
        set {
            this.itemsField = value;
            this.RaisePropertyChanged("Items");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class UpdatesPaf : object, System.ComponentModel.INotifyPropertyChanged {
    
    private UpdatesPafUpdatePaf[] updatePafField;
    
    [System.Xml.Serialization.XmlElementAttribute("UpdatePaf", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public UpdatesPafUpdatePaf[] UpdatePaf {
        get {
            return this.updatePafField;
        }
        set {
            this.updatePafField = value;
            this.RaisePropertyChanged("UpdatePaf");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class UpdatesPafUpdatePaf : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string activeField;
    
    private string sizeField;
    
    private string fileField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Active {
        get {
            return this.activeField;
        }
        set {
            this.activeField = value;
            this.RaisePropertyChanged("Active");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Size {
        get {
            return this.sizeField;
        }
        set {
            this.sizeField = value;
            this.RaisePropertyChanged("Size");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string File {
        get {
            return this.fileField;
        }
        set {
            this.fileField = value;
            this.RaisePropertyChanged("File");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class UpdatesRepository : object, System.ComponentModel.INotifyPropertyChanged {
    
    private UpdatesRepositoryUpdateRepository[] updateRepositoryField;
    
    [System.Xml.Serialization.XmlElementAttribute("UpdateRepository", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public UpdatesRepositoryUpdateRepository[] UpdateRepository {
        get {
            return this.updateRepositoryField;
        }
        set {
            this.updateRepositoryField = value;
            this.RaisePropertyChanged("UpdateRepository");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class UpdatesRepositoryUpdateRepository : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string activeField;
    
    private string sizeField;
    
    private string fileField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Active {
        get {
            return this.activeField;
        }
        set {
            this.activeField = value;
            this.RaisePropertyChanged("Active");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Size {
        get {
            return this.sizeField;
        }
        set {
            this.sizeField = value;
            this.RaisePropertyChanged("Size");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string File {
        get {
            return this.fileField;
        }
        set {
            this.fileField = value;
            this.RaisePropertyChanged("File");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class UpdatesXsl : object, System.ComponentModel.INotifyPropertyChanged {
    
    private UpdatesXslUpdateXsl[] updateXslField;
    
    [System.Xml.Serialization.XmlElementAttribute("UpdateXsl", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public UpdatesXslUpdateXsl[] UpdateXsl {
        get {
            return this.updateXslField;
        }
        set {
            this.updateXslField = value;
            this.RaisePropertyChanged("UpdateXsl");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class UpdatesXslUpdateXsl : object, System.ComponentModel.INotifyPropertyChanged {
    
    private string activeField;
    
    private string sizeField;
    
    private string fileField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Active {
        get {
            return this.activeField;
        }
        set {
            this.activeField = value;
            this.RaisePropertyChanged("Active");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Size {
        get {
            return this.sizeField;
        }
        set {
            this.sizeField = value;
            this.RaisePropertyChanged("Size");
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string File {
        get {
            return this.fileField;
        }
        set {
            this.fileField = value;
            this.RaisePropertyChanged("File");
        }
    }
    
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
}
