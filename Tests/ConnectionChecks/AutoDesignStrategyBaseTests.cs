using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using CI.ApplicationSettings.PreDesign;
using ConModeler.Properties;
using PrideZa.ConnectionChecks.Service.AutoDesign;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.NonConformity;
using Xunit;

namespace Tests.ConnectionChecks
{
    // a fake of an interface of the connection model (data the engine would build): members give
    // their value by name, else the default; setters store. It casts to its own interface and to
    // the extra interfaces given, nothing else.
    internal sealed class InterfaceFake : RealProxy, IRemotingTypeInfo
    {
        private readonly Type type;
        private readonly Type[] also;
        private readonly Dictionary<string, object> values;

        private InterfaceFake(Type type, Type[] also, Dictionary<string, object> values) : base(type)
        {
            this.type = type;
            this.also = also;
            this.values = values;
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type t, object o) => t.IsAssignableFrom(type) || also.Any(a => t.IsAssignableFrom(a));

        public static T Of<T>(params (string, object)[] values) => OfMany<T>(new Type[0], values);

        public static T OfMany<T>(Type[] also, params (string, object)[] values) =>
            (T)new InterfaceFake(typeof(T), also, values.ToDictionary(x => x.Item1, x => x.Item2)).GetTransparentProxy();

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (System.Reflection.MethodInfo)call.MethodBase;
            string name = method.Name.StartsWith("get_") || method.Name.StartsWith("set_") ? method.Name.Substring(4) : method.Name;
            object result = null;
            if (method.Name.StartsWith("set_"))
            {
                values[name] = call.Args[0];
            }
            else if (name == "GetHashCode")
            {
                result = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
            }
            else if (name == "Equals")
            {
                result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            }
            else if (!values.TryGetValue(name, out result) && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            {
                result = Activator.CreateInstance(method.ReturnType);
            }

            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    public class AutoDesignStrategyBaseTests
    {
        // a design that reports what the test asks for
        private sealed class Strategy : AutoDesignStrategyBase<GeneralWeldData, IGeneralWeldParam>
        {
            private readonly string[] warnings;
            private readonly string[] infos;

            public Strategy(string[] warnings, string[] infos) : base(null, null)
            {
                this.warnings = warnings;
                this.infos = infos;
            }

            protected override GeneralWeldData CalculateAutoDesign(GeneralWeldData commandData)
            {
                foreach (string w in warnings) AddWarningNonConformity(w);
                foreach (string i in infos) AddInfoNonConformity(i);
                return commandData;
            }
        }

        private static AutoDesignInput Input(object parameter) => new AutoDesignInput(null, null, null, null, null, parameter);

        // the design's messages become at most two issues of its operation: first one "not possible"
        // with all warnings, a line each, then one "may give bad results" with the infos
        [Fact]
        public void MessagesBecomeOneWarningAndOneInfoIssueOfTheOperation()
        {
            var data = new GeneralWeldData { OperationId = 5 };
            var param = InterfaceFake.OfMany<IGeneralWeldParam>(new[] { typeof(ICommandData<GeneralWeldData>) }, ("MyData", data));

            var result = new Strategy(new[] { "no bolt fits", "plate too short" }, new[] { "rounded" }).GetAutoDesignData(Input(param));

            Assert.Same(data, result.ConnectionCmdData);
            var issues = result.NonConformityIssues.Cast<OperationWarning>().ToList();
            Assert.Equal(2, issues.Count);
            Assert.Equal((Resources.AD_AutomaticDesignIsNotPossible, "no bolt fits" + Environment.NewLine + "plate too short", 5),
                (issues[0].Description, issues[0].Details, issues[0].OperationId));
            Assert.Equal((Resources.AD_AutomaticDesignCanHaveBadResults, "rounded", 5), (issues[1].Description, issues[1].Details, issues[1].OperationId));

            var onlyInfo = new Strategy(new string[0], new[] { "rounded" }).GetAutoDesignData(Input(param)).NonConformityIssues;
            Assert.Equal(Resources.AD_AutomaticDesignCanHaveBadResults, Assert.IsType<OperationWarning>(Assert.Single(onlyInfo)).Description);
            Assert.Empty(new Strategy(new string[0], new string[0]).GetAutoDesignData(Input(param)).NonConformityIssues);
        }

        // a parameter of another kind is refused; one of the kind but without command data gives
        // no design and no issues
        [Fact]
        public void ForeignParameterIsRefusedAndOneWithoutDataGivesNothing()
        {
            var strategy = new Strategy(new[] { "never" }, new string[0]);

            Assert.Throws<InvalidOperationException>(() => strategy.GetAutoDesignData(Input(new object())));

            var empty = strategy.GetAutoDesignData(Input(InterfaceFake.Of<IGeneralWeldParam>()));
            Assert.Null(empty.ConnectionCmdData);
            Assert.Empty(empty.NonConformityIssues);
        }
    }
}
