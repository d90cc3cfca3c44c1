// コードビハインドが using なしで参照する名前空間
global using jp.co.zenvilia.JukenKisoApp.Definitions;
global using jp.co.zenvilia.JukenKisoApp.Views.Components.Base;
global using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
