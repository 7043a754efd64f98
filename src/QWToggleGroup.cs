 /*
  * Binds a list of toggles to this group and passes each active toggle to onFunc whenever one
  * turns on; a toggle already in another group keeps it but still notifies this one.
  */
 using UnityEngine;
 using System.Collections.Generic;
 using System.Runtime.CompilerServices;
 using UnityEngine.UI;

 public class QWToggleGroup: ToggleGroup
 {
     public List<Toggle> toggleList;
     public onChangedOnFunc onFunc;
     
     [MethodImpl(MethodImplOptions.NoInlining)]
     protected override void Awake()
     {
         base.Awake();
         foreach (var toggle in toggleList)
         {
             if (toggle.group == null)
                 toggle.group = this;
             toggle.onValueChanged.AddListener(onValueChanged);   
         }
     }

     [MethodImpl(MethodImplOptions.NoInlining)]
     private void onValueChanged(bool isOn)
     {
         var activeList = ActiveToggles();
         foreach (var activeObj in activeList)
         {
             // Turning a toggle off also raises the event, and the isOn check filters those calls
             // out.
             if (isOn && onFunc != null)
                 onFunc(activeObj);
         }
     }
 }
