/*
 * Defines plain containers for intervention tips: a single tip record, a list of tips, and a list
 * of sections with an id and a name. A window model keeps tips in separate selected and unselected
 * lists for one administration form ID and section ID. ObservableCollection raises change
 * notifications when items are added or removed, so bound views can follow these lists. Every
 * collection property starts null until one is assigned.
 */
using System.Collections.ObjectModel;


namespace Dravitec.Models
{
    public class InterventionTipsModel
    {
        //interventionTips
        public ObservableCollection<SingleInterventionTip> InterventionTipsList { get; set; }
    }

    public class SingleInterventionTip
    {
        public bool isChecked { get; set; }
        /// <summary>
        /// The form ID is text in this record, while InterventionTipsWindowModel holds it as an
        /// int.
        /// </summary>
        public string formID { get; set; }
        public int? itemNo { get; set; }
        public string section { get; set; }
        public string interventionTipItemName { get; set; }
        public string interventionTipActivity { get; set; }
    }
    
    public class SectionsModel
    {
        //interventionTips
        public ObservableCollection<SectionModel>  sections { get; set; }
    }

    public class SectionModel
    {
        //interventionTips
        public string sectionID { get; set; }
        public string sectionName { get; set; }
    }

    public class InterventionTipsWindowModel
    {
        //interventionTips
        public int administrationFormID { get; set; }
        public string sectionID { get; set; }
        /// <summary>
        /// Which list a tip sits in is separate from its isChecked flag, and nothing in these
        /// classes keeps the two in agreement.
        /// </summary>
        public ObservableCollection<SingleInterventionTip> SelectedItemsList { get; set; }
        public ObservableCollection<SingleInterventionTip> UnselectedItemsList { get; set; }
    }


    
}
