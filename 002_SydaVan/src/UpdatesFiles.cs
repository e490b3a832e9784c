using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class Updates :  System.ComponentModel.INotifyPropertyChanged { 
    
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

    private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
        add {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
        remove {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
    }

    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class UpdatesPaf :  System.ComponentModel.INotifyPropertyChanged {
    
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

    private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
        add {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
        remove {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
    }

    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class UpdatesPafUpdatePaf :  System.ComponentModel.INotifyPropertyChanged {
    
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

    private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
        add {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
        remove {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
    }

    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class UpdatesRepository :  System.ComponentModel.INotifyPropertyChanged {
    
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

    private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
        add {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
        remove {
            System.ComponentModel.PropertyChangedEventHandler handler2;
            System.ComponentModel.PropertyChangedEventHandler propertyChangedEvent = this.PropertyChangedEvent;
            do {
                System.ComponentModel.PropertyChangedEventHandler handler;
                handler2 = propertyChangedEvent;
                handler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(handler2, value);
                propertyChangedEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler, handler2);
            }
            while ((object)propertyChangedEvent != (object)handler2);
        }
    }

    protected void RaisePropertyChanged(string propertyName) {
        System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
        if ((propertyChanged != null)) {
            propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
