using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using UnityEngine;

namespace MellaRix.ProcessDocumentation {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=true)]
    public class Analysis {
        
        private AnalysisTask[] analysisTasksField;
        
        private HandlingObject[] handledObjectsField;
        
        private HandlingInformation[] handlingInformationField;

        /// <remarks/>
        public AnalysisTask[] AnalysisTasks {
            get {
                return this.analysisTasksField;
            }
            set {
                this.analysisTasksField = value;
            }
        }
        
        /// <remarks/>
        public HandlingObject[] HandledObjects {
            get {
                return this.handledObjectsField;
            }
            set {
                this.handledObjectsField = value;
            }
        }
        
        /// <remarks/>
        public HandlingInformation[] HandlingInformation {
            get {
                return this.handlingInformationField;
            }
            set {
                this.handlingInformationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HandlingObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HandlingInformation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnalysisTask))]
    public abstract class NotifyingObject {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HandlingObject : NotifyingObject {
        
        private int idField;
        
        private string nameField;

        private System.Nullable<decimal> weightField;
        
        private System.Nullable<HandlingObjectType> typeField;
        
        private System.Nullable<HandlingObjectDetailType> detailTypeField;
        
        private HandlingObjectPropertyType[] propertiesField;

        private System.Nullable<TaskGraspingMovementType> commonGraspField;

        private System.Nullable<TaskHandlingType> handlingField;

        private System.Nullable<decimal> heightField;

        private System.Nullable<decimal> widthField;

        private System.Nullable<decimal> depthField;

        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<HandlingObjectType> Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<HandlingObjectDetailType> DetailType {
            get {
                return this.detailTypeField;
            }
            set {
                this.detailTypeField = value;
            }
        }
        
        /// <remarks/>
        public HandlingObjectPropertyType[] Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskGraspingMovementType> CommonGrasp {
            get {
                return this.commonGraspField;
            }
            set {
                this.commonGraspField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskHandlingType> Handling {
            get {
                return this.handlingField;
            }
            set {
                this.handlingField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Depth {
            get {
                return this.depthField;
            }
            set {
                this.depthField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HandlingInformation : NotifyingObject {
        
        private int idField;
        
        private bool ignoreIsBulkyField;
        
        private int handlingObjectIdField;
        
        private System.Nullable<int> handlingPositionIdField;

        private System.Nullable<bool> isSingleMovementField;

        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public bool IgnoreIsBulky {
            get {
                return this.ignoreIsBulkyField;
            }
            set {
                this.ignoreIsBulkyField = value;
            }
        }
        
        /// <remarks/>
        public int HandlingObjectId {
            get {
                return this.handlingObjectIdField;
            }
            set {
                this.handlingObjectIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> HandlingPositionId {
            get {
                return this.handlingPositionIdField;
            }
            set {
                this.handlingPositionIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsSingleMovement {
            get {
                return this.isSingleMovementField;
            }
            set {
                this.isSingleMovementField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AnalysisTask : NotifyingObject {
        
        private int idField;
        
        private System.Nullable<decimal> durationField;
        
        private TaskActionType actionTypeField;
        
        private int ordernumberField;

        // paths will be saved as string
        // they get used for HTML documentation and saved pictures of the analysis
        [XmlIgnoreAttribute]
        public string ImagePath { get; set; }
        
        private int[] parallelTaskIdsField;
        
        private int[] handlingInformationIdsField;
        
        private SideType sideField;
        
        private string descriptionField;

        private bool isOutsideNormalVisionField;
        
        private TaskBasePostureType basePostureField;
        
        private System.Nullable<BodyMovementType> bodyMovementField;
        
        private System.Nullable<decimal> bodyMovementDistanceField;

        private System.Nullable<decimal> bodyMovementDistanceStepsField;
        
        private System.Nullable<decimal> focusShiftField;
        
        private System.Nullable<decimal> countCheckCharacteristicField;
        
        private System.Nullable<decimal> countInspectCharacteristicField;
        
        private System.Nullable<decimal> forceField;
        
        private System.Nullable<decimal> loadField;
        
        private System.Nullable<TaskGraspingMovementType> graspingMovementField;

        private System.Nullable<HandMovementType> handMovementField;

        private System.Nullable<TaskInstallationPositionType> installationPositionField;

        private System.Nullable<TaskPositionAccuracyType> positionAccuracyField;

        private System.Nullable<TaskPlaceType> placeField;

        private System.Nullable<decimal> handDistanceField;

        private System.Nullable<TaskHandlingType> handlingField;

        /// <remarks/>
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        /// <remarks/>
        public TaskActionType ActionType {
            get {
                return this.actionTypeField;
            }
            set {
                this.actionTypeField = value;
            }
        }
        
        /// <remarks/>
        public int Ordernumber {
            get {
                return this.ordernumberField;
            }
            set {
                this.ordernumberField = value;
            }
        }
        
        /// <remarks/>
        public int[] ParallelTaskIds {
            get {
                return this.parallelTaskIdsField;
            }
            set {
                this.parallelTaskIdsField = value;
            }
        }
        
        /// <remarks/>
        public int[] HandlingInformationIds {
            get {
                return this.handlingInformationIdsField;
            }
            set {
                this.handlingInformationIdsField = value;
            }
        }
        
        /// <remarks/>
        public SideType Side {
            get {
                return this.sideField;
            }
            set {
                this.sideField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public bool IsOutsideNormalVision {
            get {
                return isOutsideNormalVisionField;
            }
            set {
                isOutsideNormalVisionField = value;
            }
        }
        
        /// <remarks/>
        public TaskBasePostureType BasePosture {
            get {
                return this.basePostureField;
            }
            set {
                this.basePostureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<BodyMovementType> BodyMovement {
            get {
                return this.bodyMovementField;
            }
            set {
                this.bodyMovementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> BodyMovementDistance {
            get {
                return this.bodyMovementDistanceField;
            }
            set {
                this.bodyMovementDistanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> BodyMovementDistanceSteps {
            get {
                return this.bodyMovementDistanceStepsField;
            }
            set {
                this.bodyMovementDistanceStepsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> FocusShift {
            get {
                return this.focusShiftField;
            }
            set {
                this.focusShiftField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> CountCheckCharacteristic {
            get {
                return this.countCheckCharacteristicField;
            }
            set {
                this.countCheckCharacteristicField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> CountInspectCharacteristic {
            get {
                return this.countInspectCharacteristicField;
            }
            set {
                this.countInspectCharacteristicField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Force {
            get {
                return this.forceField;
            }
            set {
                this.forceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Load {
            get {
                return this.loadField;
            }
            set {
                this.loadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskGraspingMovementType> GraspingMovement {
            get {
                return this.graspingMovementField;
            }
            set {
                this.graspingMovementField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<HandMovementType> HandMovement {
            get {
                return this.handMovementField;
            }
            set {
                this.handMovementField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskInstallationPositionType> InstallationPosition {
            get {
                return this.installationPositionField;
            }
            set {
                this.installationPositionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskPositionAccuracyType> PositionAccuracy {
            get {
                return this.positionAccuracyField;
            }
            set {
                this.positionAccuracyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskPlaceType> Place {
            get {
                return this.placeField;
            }
            set {
                this.placeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> HandDistance {
            get {
                return this.handDistanceField;
            }
            set {
                this.handDistanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TaskHandlingType> Handling {
            get {
                return this.handlingField;
            }
            set {
                this.handlingField = value;
            }
        }
    }
}
