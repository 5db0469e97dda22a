/// <summary>
/// Plain holder of public, mutable string fields with no validation; each field starts null.
/// </summary>
public class CCInformation
{
    public string CardNumber;
    public string Name;
    public string Address;
    public string Street;
    public string City;
    public string state;
    public string zipcode;
    public string phonenumber;
}
