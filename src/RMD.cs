using LitJson;

/// <summary>
/// One server answer: result code, message and data (AdsWL.getRMD).
/// </summary>
public class RMD
{
    private int rc;
    private string msg;
    private JsonData data;

    public void setRc(int rc)
    {
        this.rc = rc;
    }

    public void setMsg(string msg)
    {
        this.msg = msg;
    }

    public void setData(JsonData data)
    {
        this.data = data;
    }
}
