#pragma warning disable 0414, 1591, 8981
#region Designer generated code

using System;
using System.Threading;
using Grpc.Core;
using grpc = global::Grpc.Core;

namespace Pelratia.Shared {
  public static partial class GroupAccessor
  {
    static readonly string __ServiceName = "pelratia.GroupAccessor";

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<global::Pelratia.Shared.GroupAccessor_GetRequest> __Marshaller_pelratia_GroupAccessor_GetRequest = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Pelratia.Shared.GroupAccessor_GetRequest.Parser));
    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<global::Pelratia.Shared.GroupAccessor_GetReply> __Marshaller_pelratia_GroupAccessor_GetReply = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Pelratia.Shared.GroupAccessor_GetReply.Parser));

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Method<global::Pelratia.Shared.GroupAccessor_GetRequest, global::Pelratia.Shared.GroupAccessor_GetReply> __Method_Get = new Method<global::Pelratia.Shared.GroupAccessor_GetRequest, global::Pelratia.Shared.GroupAccessor_GetReply>(
        MethodType.Unary,
        __ServiceName,
        "Get",
        __Marshaller_pelratia_GroupAccessor_GetRequest,
        __Marshaller_pelratia_GroupAccessor_GetReply);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Pelratia.Shared.DataAccessorsReflection.Descriptor.Services[6]; }
    }

    /// <summary>Base class for server-side implementations of GroupAccessor</summary>
    [grpc::BindServiceMethod(typeof(GroupAccessor), "BindService")]
    public abstract partial class GroupAccessorBase
    {
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Pelratia.Shared.GroupAccessor_GetReply> Get(global::Pelratia.Shared.GroupAccessor_GetRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }
    }

    /// <summary>Client for GroupAccessor</summary>
    public partial class GroupAccessorClient : grpc::ClientBase<GroupAccessorClient>
    {
      /// <summary>Creates a new client for GroupAccessor</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public GroupAccessorClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for GroupAccessor that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public GroupAccessorClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected GroupAccessorClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected GroupAccessorClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::Pelratia.Shared.GroupAccessor_GetReply Get(global::Pelratia.Shared.GroupAccessor_GetRequest request, Grpc.Core.Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default(CancellationToken))
      {
        return Get(request, new Grpc.Core.CallOptions(headers, deadline, cancellationToken));
      }
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::Pelratia.Shared.GroupAccessor_GetReply Get(global::Pelratia.Shared.GroupAccessor_GetRequest request, Grpc.Core.CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Get, null, options, request);
      }
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<global::Pelratia.Shared.GroupAccessor_GetReply> GetAsync(global::Pelratia.Shared.GroupAccessor_GetRequest request, Grpc.Core.Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default(CancellationToken))
      {
        return GetAsync(request, new Grpc.Core.CallOptions(headers, deadline, cancellationToken));
      }
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<global::Pelratia.Shared.GroupAccessor_GetReply> GetAsync(global::Pelratia.Shared.GroupAccessor_GetRequest request, Grpc.Core.CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_Get, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected override GroupAccessorClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new GroupAccessorClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(GroupAccessorBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_Get, serviceImpl.Get)
          .Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, GroupAccessorBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_Get, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Pelratia.Shared.GroupAccessor_GetRequest, global::Pelratia.Shared.GroupAccessor_GetReply>(serviceImpl.Get));
    }

  }
  public static partial class PublicUserProfileAccessor
  {
    static readonly string __ServiceName = "pelratia.PublicUserProfileAccessor";

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest> __Marshaller_pelratia_PublicUserProfileAccessor_GetRequest = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest.Parser));
    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<global::Pelratia.Shared.PublicUserProfileAccessor_GetReply> __Marshaller_pelratia_PublicUserProfileAccessor_GetReply = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Pelratia.Shared.PublicUserProfileAccessor_GetReply.Parser));

    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Method<global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest, global::Pelratia.Shared.PublicUserProfileAccessor_GetReply> __Method_Get = new Method<global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest, global::Pelratia.Shared.PublicUserProfileAccessor_GetReply>(
        MethodType.Unary,
        __ServiceName,
        "Get",
        __Marshaller_pelratia_PublicUserProfileAccessor_GetRequest,
        __Marshaller_pelratia_PublicUserProfileAccessor_GetReply);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::Pelratia.Shared.DataAccessorsReflection.Descriptor.Services[7]; }
    }

    /// <summary>Base class for server-side implementations of PublicUserProfileAccessor</summary>
    [grpc::BindServiceMethod(typeof(PublicUserProfileAccessor), "BindService")]
    public abstract partial class PublicUserProfileAccessorBase
    {
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<global::Pelratia.Shared.PublicUserProfileAccessor_GetReply> Get(global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }
    }

    /// <summary>Client for PublicUserProfileAccessor</summary>
    public partial class PublicUserProfileAccessorClient : grpc::ClientBase<PublicUserProfileAccessorClient>
    {
      /// <summary>Creates a new client for PublicUserProfileAccessor</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public PublicUserProfileAccessorClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for PublicUserProfileAccessor that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public PublicUserProfileAccessorClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected PublicUserProfileAccessorClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected PublicUserProfileAccessorClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::Pelratia.Shared.PublicUserProfileAccessor_GetReply Get(global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest request, Grpc.Core.Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default(CancellationToken))
      {
        return Get(request, new Grpc.Core.CallOptions(headers, deadline, cancellationToken));
      }
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::Pelratia.Shared.PublicUserProfileAccessor_GetReply Get(global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest request, Grpc.Core.CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Get, null, options, request);
      }
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<global::Pelratia.Shared.PublicUserProfileAccessor_GetReply> GetAsync(global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest request, Grpc.Core.Metadata headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default(CancellationToken))
      {
        return GetAsync(request, new Grpc.Core.CallOptions(headers, deadline, cancellationToken));
      }
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<global::Pelratia.Shared.PublicUserProfileAccessor_GetReply> GetAsync(global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest request, Grpc.Core.CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_Get, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      protected override PublicUserProfileAccessorClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new PublicUserProfileAccessorClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(PublicUserProfileAccessorBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_Get, serviceImpl.Get)
          .Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, PublicUserProfileAccessorBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_Get, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Pelratia.Shared.PublicUserProfileAccessor_GetRequest, global::Pelratia.Shared.PublicUserProfileAccessor_GetReply>(serviceImpl.Get));
    }

  }
}
#endregion
