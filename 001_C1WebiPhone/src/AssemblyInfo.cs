using System.Runtime.CompilerServices;
using C1.Util.Licensing;

[assembly: JSInfo("Browser", "MobileWebKit")]
[assembly: JSInfo("OSName", "iOS")]
[assembly: JSInfo("OSVersion", "1")]
[assembly: JSInfo("OSVersion", "2")]
[assembly: JSInfo("OSVersion", "3")]
[assembly: JSInfo("OSVersion", "4")]
[assembly: C1ProductInfoAttribute("ASP.NET MVC Mobile for iPhone and iPad", "A0F8202E-377C-416F-BE9B-AC921267E238")]
