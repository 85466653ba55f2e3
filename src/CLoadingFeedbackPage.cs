/*
 * Loading feedback page with no behaviour of its own; start and stop just run the base page's
 * handlers.
 */
using UnityEngine;

public class CLoadingFeedbackPage : CNguiPage
{




    protected override void OnStart ()
    {
        base.OnStart ();  
    }

    protected override void OnStop ()
    {
        base.OnStop ();
    }
}
